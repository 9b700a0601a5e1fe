using System;
using System.Collections.Generic;
using Fennorix.Common;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Models.Configuration
{
    /// <summary>
    /// A notification sender of the tenant: the service that sends its mails or messages.
    /// </summary>
    [Serializable]
    public class NotificationSenderModel
    {
        public Guid Id { get; set; }

        public string ServiceName { get; set; }

        public SenderType Type { get; set; }

        public bool Enabled { get; set; }

        public MailFormat SelectedMailFormat { get; set; }

        public bool UseForExternalNotifications { get; set; }

        public List<MailFormat> AllowedMailFormat { get; set; }

        public string ServerLocation { get; set; }

        public ConnectionProtocol Protocol { get; set; }

        public int ConnectionPort { get; set; }

        public int Timeout { get; set; }

        public MessageQueueConfigurationModel ServiceConfiguration { get; set; }

        /// <summary>
        /// The settings of its type (an SMTP sender's server, account and address...) as JSON.
        /// </summary>
        public string CustomConfig { get; set; }
    }
}
