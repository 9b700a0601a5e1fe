using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer;
using Fennorix.BusinessLayer.Configuration;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.Common;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Engine
{
    /// <summary>
    /// The notifications queued for the sender services, and the senders that send them.
    /// </summary>
    public partial class NotificationAction : BaseAction
    {
        public NotificationAction()
        {
        }

        public NotificationAction(Guid actionId) : base(actionId)
        {
        }

        /// <summary>
        /// The enabled mail senders of all tenants.
        /// </summary>
        public List<NotificationSender> GetEnabledDefaultSenders()
        {
            using (var context = new DataAccessContext())
            {
                return DataAdapterFactory.Instance.GetNotificationSenderDataAdapter().GetByType(SenderType.Email, context);
            }
        }

        /// <summary>
        /// Queues a notification for the engine to send.
        /// </summary>
        public VoidResponse QueueNotificationSend(NotificationMessageRequest req)
        {
            var mail = req.Notification as MailMessage;
            var notification = new SenderNotification
            {
                NotificationId = req.NotificationId == Guid.Empty ? Guid.NewGuid() : req.NotificationId,
                TenantId = req.TenantId,
                ActionId = ActionGuid,
                MailType = MailType.CustomMessage,
                Email = req.Notification.Address,
                Subject = req.Notification.Subject,
                Body = req.Notification.Body,
                Link = req.Notification.Link,
                MailFormat = mail == null ? MailFormat.Text : mail.MailFormat,
                SendOnBehalfOf = mail == null ? null : mail.SendOnBehalfOf,
                MessageSuffix = mail == null ? null : mail.MessageClassSuffix,
                Status = NotificationStatus.Pending,
                PushStatus = NotificationStatus.Sent
            };
            using (var context = new DataAccessContext())
            {
                DataAdapterFactory.Instance.GetEngineNotificationDataAdapter().PersistNotification(notification, context);
            }
            return new VoidResponse();
        }

        /// <summary>
        /// Queues the notification; the engine's listener picks it up on its next pass.
        /// </summary>
        public VoidResponse PersistAndNotifyEngineAboutNotificationToProcess(NotificationMessageRequest req)
        {
            return QueueNotificationSend(req);
        }

        /// <summary>
        /// The notification services a user can be reached through: the enabled sender types.
        /// </summary>
        public List<NotifierMessage> GetNotifiers(VoidRequest req)
        {
            return GetEnabledDefaultSenders().Select(s => s.Type.ToString()).Distinct()
                .Select(type => new NotifierMessage(true, MailFormat.Text, type)).ToList();
        }
    }
}
