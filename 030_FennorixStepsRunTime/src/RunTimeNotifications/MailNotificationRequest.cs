using System.Collections.Generic;

namespace Fennorix.Steps.RunTime.RunTimeNotifications
{
    /// <summary>
    /// A mail a step queues for sending.
    /// </summary>
    public class MailNotificationRequest
    {
        public string To { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public List<EmailAttachment> Attachments { get; } = new List<EmailAttachment>();
    }
}
