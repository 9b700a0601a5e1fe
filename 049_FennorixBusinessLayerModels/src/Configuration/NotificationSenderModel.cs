using System;
using Fennorix.Common;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Models.Configuration
{
    /// <summary>
    /// A notification sender of the tenant: the service that sends its mails or messages.
    /// </summary>
    public class NotificationSenderModel
    {
        public Guid Id { get; set; }

        public string ServiceName { get; set; }

        public SenderType Type { get; set; }

        public bool Enabled { get; set; }

        public MailFormat SelectedMailFormat { get; set; }

        public bool UseForExternalNotifications { get; set; }
    }
}
