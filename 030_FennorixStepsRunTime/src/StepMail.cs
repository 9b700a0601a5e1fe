using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Xml;
using Fennorix.BusinessLayer.Flows;
using Fennorix.Common.Configuration;
using Fennorix.DataLayer;
using Fennorix.Steps.RunTime.Properties;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.Steps.RunTime
{
    /// <summary>
    /// Sends the mails of the mail steps through the SMTP server of the system configuration
    /// (system parameters SmtpServer, SmtpPort, SmtpEnableSsl, SmtpUserName, SmtpPassword,
    /// SmtpFromAddress, SmtpFromName).
    /// </summary>
    public static class StepMail
    {
        public static SmtpClient LoadSmtpClientFromConfiguration(out string fromName, out string fromAddress)
        {
            var client = new SmtpClient(GetParameter("SmtpServer", "127.0.0.1"), int.Parse(GetParameter("SmtpPort", "25")))
            {
                EnableSsl = bool.Parse(GetParameter("SmtpEnableSsl", "false")),
                DeliveryMethod = SmtpDeliveryMethod.Network
            };
            string userName = GetParameter("SmtpUserName", string.Empty);
            // Credentials are set only with a user name; without one the client sends none.
            if (!string.IsNullOrEmpty(userName))
                client.Credentials = new NetworkCredential(userName, GetParameter("SmtpPassword", string.Empty));
            fromName = GetParameter("SmtpFromName", string.Empty);
            // Both are empty when unset; the caller decides what to do with an empty sender.
            fromAddress = GetParameter("SmtpFromAddress", string.Empty);
            return client;
        }

        /// <summary>
        /// Adds the files named to the mail: a path with a drive or root is read from disk, any
        /// other name is the flow attachment of that name.
        /// </summary>
        public static async Task LoadAttachmentsAsync(MailMessage mailMessage, string[] attachmentPaths, FlowThread thread, Guid tenantId, DataAccessContext readContext)
        {
            foreach (string attachmentPath in attachmentPaths)
            {
                string path = attachmentPath.Trim();
                // Blank entries, e.g. from a trailing separator, are skipped.
                if (path.Length == 0)
                    continue;
                // A rooted path that does not exist falls through to the attachment lookup, and
                // throws there when no attachment has that name.
                if (Path.IsPathRooted(path) && File.Exists(path))
                {
                    // Read into memory, so the file is not held open while the mail is sent.
                    mailMessage.Attachments.Add(new Attachment(new MemoryStream(File.ReadAllBytes(path)), Path.GetFileName(path)));
                    continue;
                }
                FlowAttachment attachment = thread.Flow.FindAttachment(path);
                if (attachment == null)
                    throw new FunctionalException(string.Format(Resources.AttachmentNotFound, path));
                if (attachment.Content == null)
                    await DataAdapterFactory.Instance.GetFlowAttachmentDataAdapter(tenantId).FillContentAsync(attachment, readContext);
                mailMessage.Attachments.Add(new Attachment(new MemoryStream(attachment.Content ?? new byte[0]), attachment.Name));
            }
        }

        private static string GetParameter(string name, string defaultValue)
        {
            XmlNode parameters = FennorixSystemConfiguration.Instance.GetSectionSingleNode("SystemParameters");
            XmlNode node = parameters == null ? null : parameters.SelectSingleNode("Parameter[@name='" + name + "']");
            // A parameter without a value attribute counts as unset.
            return node == null || node.Attributes["value"] == null ? defaultValue : node.Attributes["value"].Value;
        }
    }
}
