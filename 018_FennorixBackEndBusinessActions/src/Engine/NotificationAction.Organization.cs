using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.BusinessLayer.Organization;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Configuration.SenderDataAdapters;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Engine
{
    /// <summary>
    /// The organization area's notification operations: the session's tenant's senders, and the
    /// notification that tells users their login name, sent again.
    /// </summary>
    public partial class NotificationAction
    {
        private Guid SessionTenantId
        {
            get
            {
                // Loaded first so that the pipeline variables of this action hold TenantId; the
                // item must parse as a Guid, or the Guid constructor throws.
                SessionParameters.Load(ActionGuid);
                return new Guid(BusinessActionPipelineVariables.GetItem(ActionGuid)["TenantId"]);
            }
        }

        public List<NotificationSenderModel> GetNotificationSenderModels(bool includeDisabled)
        {
            using (var context = new DataAccessContext())
            {
                NotificationSenderDataAdapter senders = DataAdapterFactory.Instance.GetNotificationSenderDataAdapter();
                senders.TenantId = SessionTenantId;
                // Read once up front, so each sender's flag is a list lookup rather than a query.
                List<Guid> external = senders.GetForExternalNotifications(context, false).Select(sender => sender.Id).ToList();
                return (includeDisabled ? senders.GetAll(context) : senders.GetEnabled(context)).Select(sender => new NotificationSenderModel
                {
                    Id = sender.Id,
                    ServiceName = sender.Name,
                    Type = sender.Type,
                    Enabled = sender.Enabled,
                    UseForExternalNotifications = external.Contains(sender.Id)
                }).ToList();
            }
        }

        /// <summary>
        /// Queues a mail to each user with an address, naming him and his login name.
        /// </summary>
        public void ResendUserNotifications(UserNotificationRequest req)
        {
            Guid tenantId = SessionTenantId;
            var users = DataAdapterFactory.Instance.GetUserDataAdapter(tenantId);
            // A null id list sends nothing.
            foreach (Guid userId in req.UserIds ?? new List<Guid>())
            {
                var user = new User(userId);
                // Each user is filled in a context of its own, closed before the mail is queued.
                using (var context = new DataAccessContext())
                {
                    users.Fill(user, context);
                }
                // Users without an address are skipped without error. The subject carries the
                // user's name and the body the login name, as plain text.
                if (!string.IsNullOrEmpty(user.Email))
                    QueueNotificationSend(new NotificationMessageRequest
                    {
                        TenantId = tenantId,
                        SenderType = SenderType.Email,
                        Notification = new MailMessage { Address = user.Email, Subject = user.Name, Body = user.LoginName, MailFormat = MailFormat.Text }
                    });
            }
        }
    }
}
