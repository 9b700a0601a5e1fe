using System;
using System.Linq;
using System.Xml;
using Fennorix.BusinessLayer;
using Fennorix.BusinessLayer.Configuration;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.Common;
using Fennorix.Common.Configuration;
using Fennorix.DataLayer;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Messaging;

namespace Fennorix.BackEnd.Engine
{
    /// <summary>
    /// Hands the queued notifications to the sender services: a mail goes to the SMTP sender
    /// listener (ExternalServices/Service name="SenderListener" server, port; 127.0.0.1:7791 by
    /// default) with the configuration of the tenant's mail sender. Each send is synchronous.
    /// </summary>
    public sealed class SenderNotificationDispatcher
    {
        public static SenderNotificationDispatcher Instance { get; } = new SenderNotificationDispatcher();

        private SenderNotificationDispatcher()
        {
            AreDispatchersAvailable = true;
        }

        /// <summary>
        /// False once a sender listener could not be reached.
        /// </summary>
        public bool AreDispatchersAvailable { get; private set; }

        /// <summary>
        /// Sends are synchronous, so none is pending when a pass begins.
        /// </summary>
        public void WaitForPendingNotificationsToBeDispatched()
        {
        }

        public NotificationMessageRequest TransformItem(SenderNotification notification)
        {
            return new NotificationMessageRequest
            {
                NotificationId = notification.NotificationId,
                TenantId = notification.TenantId,
                SenderType = SenderType.Email,
                Notification = new MailMessage
                {
                    Address = notification.Email,
                    Subject = notification.Subject,
                    Body = notification.Body,
                    Link = notification.Link,
                    MailFormat = notification.MailFormat,
                    SendOnBehalfOf = notification.SendOnBehalfOf,
                    MessageClassSuffix = notification.MessageSuffix
                }
            };
        }

        public void ProcessNotificationSend(NotificationMessageRequest request)
        {
            var notifications = DataAdapterFactory.Instance.GetEngineNotificationDataAdapter();
            using (var context = new DataAccessContext())
            {
                if (!notifications.TryUpdateNotificationStatusToSending(new SenderNotification { NotificationId = request.NotificationId }, false, context))
                    return;
                NotificationSender sender = DataAdapterFactory.Instance.GetNotificationSenderDataAdapter()
                    .GetEnabledTenantNotificationsSendersConfigurations(request.SenderType, request.TenantId, context).FirstOrDefault();
                if (sender == null)
                {
                    notifications.UpdateNotificationStatus(request.NotificationId, false, NotificationStatus.Undeliverable, context);
                    return;
                }
                try
                {
                    GetEndpoint().Send(
                        new NotificationRemotingMessage { SenderId = sender.Id, TenantId = request.TenantId, Notification = request.Notification },
                        new SenderConfigurationMessage { SenderId = sender.Id, TenantId = request.TenantId, Configuration = sender.Configuration });
                    AreDispatchersAvailable = true;
                    notifications.UpdateNotificationStatus(request.NotificationId, false, NotificationStatus.Sent, context);
                }
                catch (MessageCannotBeDeliveredException)
                {
                    notifications.UpdateNotificationStatus(request.NotificationId, false, NotificationStatus.Undeliverable, context);
                    throw;
                }
                catch (Exception)
                {
                    AreDispatchersAvailable = !(IsUnreachable());
                    notifications.UpdateNotificationStatus(request.NotificationId, false, NotificationStatus.Pending, context);
                    throw;
                }
            }
        }

        private static bool IsUnreachable()
        {
            try
            {
                return GetEndpoint().SenderType == null;
            }
            catch (Exception)
            {
                return true;
            }
        }

        private static SenderEndpoint GetEndpoint()
        {
            XmlNode service = FennorixSystemConfiguration.Instance.GetSectionSingleNode("ExternalServices");
            service = service == null ? null : service.SelectSingleNode("Service[@name='SenderListener']");
            string server = XmlHelper.GetAttributeValue(service, "server") ?? "127.0.0.1";
            string port = XmlHelper.GetAttributeValue(service, "port") ?? "7791";
            return (SenderEndpoint)Activator.GetObject(typeof(SenderEndpoint), "tcp://" + server + ":" + port + "/SenderListener/smtp");
        }
    }
}
