using Qframework.Common;

namespace Fennorix.BusinessLayer.Models.Configuration
{
    /// <summary>
    /// A notification sender as the Backend API lists it.
    /// </summary>
    public class NotificationSenderModel
    {
        public string ServiceName { get; set; }

        public bool Enabled { get; set; }

        public MailFormat SelectedMailFormat { get; set; }

        public bool UseForExternalNotifications { get; set; }
    }
}
