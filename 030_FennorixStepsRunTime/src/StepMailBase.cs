using Fennorix.BusinessLayer.Configuration;
using Fennorix.BusinessLayer.Flows;
using Fennorix.DataLayer;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime.Interfaces;
using Fennorix.Steps.RunTime.Properties;
using Fennorix.Steps.RunTime.RunTimeNotifications;
using Qframework.BackEnd.Messages;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;
using Qframework.Common.ExpandedConfiguration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.DataLayer.Configuration.SenderDataAdapters;

namespace Fennorix.Steps.RunTime
{
    /// <summary>
    /// Sends mail from workflow steps. Derived steps supply the attachment paths and the success
    /// and error connections. The base class picks a sender: either a given sender id, or one of
    /// the tenant's enabled email senders. It loads attachments either from disk or from the flow's
    /// own stored attachments. It can also replace tags in the mail fields with values from the
    /// running flow. The execution point is set to the send-mail cost.
    /// </summary>
    [ManageData]
    [ManageAttachments]
    [ManageRoles]
    public abstract class StepMailBase : StepBase
    {
        public abstract string[] GetAttachmentsPaths(string text);

        public abstract FlowStepConnection GetSuccessConnection();

        public abstract FlowStepConnection GetErrorConnection(IMailConfiguration configuration, FlowThread thread);

        /// <summary>
        /// Works in place on the configuration object, since receivedemail is the same reference.
        /// Null or blank fields are left unchanged. Each filled field is passed through ReplaceTags
        /// with the thread's flow and WriteContext.
        /// </summary>
        private void TagsTranslation(FlowThread thread, Guid tenantId, IMailConfiguration emailInfo)
        {
            var receivedemail = emailInfo;

            if (!string.IsNullOrWhiteSpace(receivedemail.To))
            {
                emailInfo.To = TagMatchEvaluator.ReplaceTags(emailInfo.To, thread.Flow, tenantId, WriteContext);
            }

            if (!string.IsNullOrWhiteSpace(emailInfo.Subject))
            {
                emailInfo.Subject = TagMatchEvaluator.ReplaceTags(emailInfo.Subject, thread.Flow, tenantId, WriteContext);
            }

            if (!string.IsNullOrWhiteSpace(emailInfo.Body))
            {
                emailInfo.Body = TagMatchEvaluator.ReplaceTags(emailInfo.Body, thread.Flow, tenantId, WriteContext);
            }

            if (!string.IsNullOrWhiteSpace(emailInfo.Attachments))
            {
                emailInfo.Attachments = TagMatchEvaluator.ReplaceTags(emailInfo.Attachments, thread.Flow, tenantId, WriteContext);
            }
        }

        /// <summary>
        /// The lookup runs in its own DataAccessContext, which is disposed before the result is
        /// returned.
        /// </summary>
        public static NotificationSender GetNotificationSender(Guid senderId, Guid tenantId)
        {
            NotificationSender notificationSender;

            var notificationSenderDataAdapter = DataAdapterFactory.Instance.GetNotificationSenderDataAdapter();

            using (var transactionContext = new DataAccessContext())
            {
                var tenantSender = notificationSenderDataAdapter.GetTenantNotificationSender(senderId, tenantId, transactionContext);

                notificationSender = tenantSender;
            };
            return notificationSender;
        }

        /// <summary>
        /// Looks only at enabled email senders of the tenant, in their own DataAccessContext.
        /// </summary>
        public static NotificationSender GetEnabledTenantSender(Guid tenantId)
        {
            var tenantSenders = new List<NotificationSender>();

            var notificationSenderDataAdapter = DataAdapterFactory.Instance.GetNotificationSenderDataAdapter();

            using (var transactionContext = new DataAccessContext())
            {
                var allSenders = notificationSenderDataAdapter.GetEnabledTenantNotificationsSendersConfigurations(Fennorix.Common.SenderType.Email, tenantId, transactionContext);

                tenantSenders = allSenders;
            };
            // A sender named "Default" wins in any letter case. For senders "Main" and "default",
            // "default" is returned. For "Main" and "Backup", FirstOrDefault returns "Main". For
            // no senders, it returns null.
            foreach (var sender in tenantSenders)
            {
                if (sender.Name.Equals("Default", StringComparison.InvariantCultureIgnoreCase))
                {
                    return sender;
                }
            }
            var fallbackSender = tenantSenders.FirstOrDefault();

            return fallbackSender;
        }

        /// <summary>
        /// Each path is trimmed first, so the checks below see the trimmed value.
        /// </summary>
        public static async Task LoadAttachmentsAsync(MailNotificationRequest mailNotificationMessage, string[] attachmentPaths, FlowThread thread, Guid tenantId, DataAccessContext readContext)
        {
            foreach (var attachmentPath in attachmentPaths)
            {
                var attachmentPathTrim = attachmentPath.Trim();

                // A path containing ":/" is read from the file system. Only the file name is kept
                // as the attachment name, so " C:/docs/a.pdf " becomes "a.pdf". A blank path
                // cannot contain ":/", so it falls through to the skip below.
                if (attachmentPathTrim.Contains(":/"))
                {
                    var bytesFile = File.ReadAllBytes(attachmentPathTrim);
                    var name = Path.GetFileName(attachmentPathTrim);

                    mailNotificationMessage.Attachments.Add(new EmailAttachment(bytesFile, name));
                }
                else if (string.IsNullOrWhiteSpace(attachmentPathTrim))
                {
                    continue;
                }
                else
                {
                    // Any other text is taken as the name of an attachment stored with the flow.
                    // The trimmed text itself becomes the attachment name.
                    var bytes = await FindEmbeddedAttachment(thread, tenantId, readContext, attachmentPathTrim);

                    mailNotificationMessage.Attachments.Add(new EmailAttachment(bytes, attachmentPathTrim));
                }
            }
        }

        /// <summary>
        /// Throws FunctionalException when the flow has no attachment with this name. The content
        /// is fetched through readContext only when it is not already loaded. After that it stays
        /// on the flow attachment object, which is then returned.
        /// </summary>
        private static async Task<byte[]> FindEmbeddedAttachment(FlowThread thread, Guid tenantId, DataAccessContext readContext, string fileName)
        {
            var flowAttachment = thread.Flow.FindAttachment(fileName);

            if (flowAttachment is null)
            {
                throw new FunctionalException(string.Format(Resources.AttachmentNotFound, fileName));
            }

            if (flowAttachment.Content is null)
            {
                await DataAdapterFactory.Instance.GetFlowAttachmentDataAdapter(tenantId).FillContentAsync(flowAttachment, readContext);
            }

            return flowAttachment.Content;
        }

        /// <summary>
        /// The configuration is ignored here. Every mail step uses SendMailInitial as its current
        /// execution point.
        /// </summary>
        protected override void SetExecutionPoints(StepConfigBase configuration, Steps.RunTime.StepExecutionPoints.IStepExecutionPoints stepExecutionPoints)
        {
            CurrentExecutionPoints = stepExecutionPoints.SendMailInitial;
        }
    }
}
