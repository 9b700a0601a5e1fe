using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// An addressee of an action: the user or e-mail address, the subject, and when it was sent,
    /// delivered and read.
    /// </summary>
    public class FlowStepActionToModel
    {
        public Guid Id { get; set; }
        public SimpleUserModel User { get; set; }
        public string Email { get; set; }
        public string Subject { get; set; }
        public DateTime? Dispatched { get; set; }
        public DateTime? Delivered { get; set; }
        public DateTime? DeliveredPushNotification { get; set; }
        public DateTime? Read { get; set; }

        /// <summary>
        /// The user's name, else the e-mail address the action went to.
        /// </summary>
        public string GetAddresseeDisplayName()
        {
            return User?.DisplayName ?? Email;
        }
    }
}
