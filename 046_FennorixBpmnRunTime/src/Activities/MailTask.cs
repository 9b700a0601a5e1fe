/*
 * Sends one email for the current flow step and continues on the standard connectors, or on the
 * error connector when anything throws. Tags in the recipient, subject, body, attachment and
 * sender fields are first replaced from the flow's data, and the results are written back onto the
 * configuration. SMTP settings and the default sender come from system configuration. The task's
 * own sender and credentials override them unless UseSystemConfiguration is set. Attachments are
 * loaded fully before the message is sent.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.Bpmn.Configuration.Activities;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;
using Fennorix.Steps.RunTime.Interfaces;
using Qframework.Common;
using Qframework.Common.Exceptions;
using System;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Threading.Tasks;

namespace Fennorix.Bpmn.RunTime.Activities
{
    [ManageData]
    [ManageRoles]
    [ManageAttachments]
    public class MailTask : StepBase
    {
        public MailTask()
            : base(new MailTaskConfiguration())
        {
        }

        public override FlowStepConnection Execute(FlowThread thread, System.Guid tenantId)
        {
            var configuration = Configuration as MailTaskConfiguration;
            string[] attachmentPaths;
            MailMessage mailMessage;

            try
            {
                // Blank or whitespace-only fields are left as they are, so tag replacement runs
                // only on fields that hold text.
                if (!String.IsNullOrWhiteSpace(configuration.To))
                {
                    configuration.To = TagMatchEvaluator.ReplaceTags(configuration.To, thread.Flow, tenantId, WriteContext);
                }
                if (!String.IsNullOrWhiteSpace(configuration.Subject))
                {
                    configuration.Subject = TagMatchEvaluator.ReplaceTags(configuration.Subject, thread.Flow, tenantId, WriteContext);
                }
                if (!String.IsNullOrWhiteSpace(configuration.Body))
                {
                    configuration.Body = TagMatchEvaluator.ReplaceTags(configuration.Body, thread.Flow, tenantId, WriteContext);
                }
                if (!String.IsNullOrWhiteSpace(configuration.Attachments))
                {
                    configuration.Attachments = TagMatchEvaluator.ReplaceTags(configuration.Attachments, thread.Flow, tenantId, WriteContext);
                }
                if (!String.IsNullOrWhiteSpace(configuration.FromName))
                {
                    configuration.FromName = TagMatchEvaluator.ReplaceTags(configuration.FromName, thread.Flow, tenantId, WriteContext);
                }
                if (!String.IsNullOrWhiteSpace(configuration.FromAddress))
                {
                    configuration.FromAddress = TagMatchEvaluator.ReplaceTags(configuration.FromAddress, thread.Flow, tenantId, WriteContext);
                }

                string fromName;
                string fromAddress;
                // The system SMTP client is loaded in every case; the out parameters give the
                // default sender, which only non-blank task values replace below.
                SmtpClient smtpClient = StepMail.LoadSmtpClientFromConfiguration(out fromName, out fromAddress);

                if (!configuration.UseSystemConfiguration)
                {
                    if (!String.IsNullOrWhiteSpace(configuration.FromName))
                    {
                        fromName = configuration.FromName;
                    }
                    if (!String.IsNullOrWhiteSpace(configuration.FromAddress))
                    {
                        fromAddress = configuration.FromAddress;
                    }
                    // Credentials are replaced only when a user name is given; otherwise the
                    // client keeps the credentials it was loaded with.
                    if (!String.IsNullOrWhiteSpace(configuration.SmtpUserName))
                    {
                        string smtpPassword;
                        // IsEncrypted marks SmtpPassword as stored encrypted, so it is decrypted
                        // to plain text just before the credential is built.
                        if (configuration.IsEncrypted)
                        {
                            smtpPassword = Qframework.Common.Security.Cryptography.EncryptionHelper.DecryptToString(configuration.SmtpPassword);
                        }
                        else
                        {
                            smtpPassword = configuration.SmtpPassword;
                        }

                        smtpClient.Credentials = new NetworkCredential(configuration.SmtpUserName, smtpPassword);
                    }
                }

                mailMessage = new MailMessage()
                {
                    Subject = configuration.Subject,
                    SubjectEncoding = Encoding.GetEncoding(28591),
                    Body = configuration.Body,
                    IsBodyHtml = configuration.IsBodyHtml,
                    From = new MailAddress(fromAddress, fromName)
                };

                // The To text is split into items; blank items are skipped and the others trimmed,
                // so stray separators and spaces never reach address parsing.
                foreach (string recipient in StepMailConfig.ParseItemsFromText(configuration.To))
                {
                    if (!string.IsNullOrWhiteSpace(recipient))
                    {
                        mailMessage.To.Add(recipient.Trim());
                    }
                }

                attachmentPaths = StepMailConfig.ParseItemsFromText(configuration.Attachments);
                
                // Runs the asynchronous attachment loader on the thread pool and blocks until it
                // finishes, so every attachment is on the message before Send. A failure here
                // surfaces as an AggregateException that is caught below.
                Task.Run(() => StepMail.LoadAttachmentsAsync(mailMessage, attachmentPaths, thread, tenantId, ReadContext)).Wait();

                smtpClient.Send(mailMessage);

                return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
            }
            catch (Exception exc)
            {
                // The inner exception's message is added after a colon, so an outer "A" with an
                // inner "B" gives "A: B". This makes wrapped failures, such as those from the
                // attachment task, readable.
                string errorMessage = exc.Message;
                if (exc.InnerException != null)
                {
                    errorMessage += ": " + exc.InnerException.Message;
                }

                thread.ErrorMessage.AppendLine(errorMessage);

                if (!(exc is TechnicalException))
                {
                    Tracer.Instance.Trace(errorMessage, exc);
                }

                // With an error connector set, the flow follows "_Error" and keeps its status;
                // without one, the thread fails and null stops it.
                if (!string.IsNullOrEmpty(configuration.ErrorConnector))
                {
                    return new FlowStepConnection("_Error");
                }
                else
                {
                    thread.ThreadStatus = ThreadStatus.Failed;

                    return null;
                }
            }
        }

        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            CurrentExecutionPoints = 4m;
        }
    }
}
