using System.Net;
using System.Net.Mail;
using Qframework.BackEnd.Messages;
using Qframework.Senders.Common;
using Qframework.Senders.Common.SendersConfiguration;

namespace Qframework.Senders.SMTP
{
    /// <summary>
    /// Sends notifications as mails through the SMTP server of its configuration. The address of a
    /// notification may name several recipients, separated by ';' or ','.
    /// </summary>
    public class SmtpSender : Sender
    {
        private readonly SMTPConfiguration configuration;
        private SmtpClient client;

        public SmtpSender(SMTPConfiguration configuration, SecurityProtocolType securityProtocolType)
        {
            this.configuration = configuration;
            // ServicePointManager.SecurityProtocol is process-wide, so this sets the protocol for
            // every later connection in the process, not just this client's.
            if (configuration.EnableSsl)
                ServicePointManager.SecurityProtocol = securityProtocolType;
            client = new SmtpClient(configuration.Host, configuration.Port) { EnableSsl = configuration.EnableSsl, DeliveryMethod = SmtpDeliveryMethod.Network };
            // Without a user name no credentials are set, and the server gets no login.
            if (!string.IsNullOrEmpty(configuration.UserName))
                client.Credentials = new NetworkCredential(configuration.UserName, configuration.Password);
        }

        public override void SendMessage(NotificationMessage message)
        {
            using (var mail = new System.Net.Mail.MailMessage())
            {
                mail.From = new MailAddress(configuration.SystemEmail, configuration.SystemUserName);
                foreach (string address in message.Address.Split(new[] { ';', ',' }, System.StringSplitOptions.RemoveEmptyEntries))
                    mail.To.Add(address.Trim());
                var mailMessage = message as Qframework.BackEnd.Messages.MailMessage;
                if (mailMessage != null && !string.IsNullOrEmpty(mailMessage.SendOnBehalfOf))
                    mail.ReplyToList.Add(mailMessage.SendOnBehalfOf);
                mail.Subject = message.Subject;
                mail.Body = string.IsNullOrEmpty(message.Link) ? message.Body : message.Body + "\r\n" + message.Link;
                // Only a MailMessage in HtmlLink or HtmlFrame format goes as HTML; every other
                // notification is plain text.
                mail.IsBodyHtml = mailMessage != null && (mailMessage.MailFormat == Qframework.Common.MailFormat.HtmlLink || mailMessage.MailFormat == Qframework.Common.MailFormat.HtmlFrame);
                client.Send(mail);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && client != null)
            {
                client.Dispose();
                client = null;
            }
        }
    }
}
