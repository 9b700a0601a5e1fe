using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A notice about a task to send again to its addressee.
    /// </summary>
    public class SendNotificationModel
    {
        public Guid FlowId { get; set; }
        public Guid TaskId { get; set; }
        public Guid TaskToId { get; set; }
        public string TaskToSubject { get; set; }
    }
}
