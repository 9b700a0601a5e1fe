/*
 * Pairs a NotificationMessage with a SenderId and a TenantId, so one object carries the
 * notification and both identifiers.
 */
using System;

namespace Qframework.BackEnd.Messages
{
    [Serializable]
    public class NotificationRemotingMessage
    {
        private Guid _senderId;

        public Guid SenderId
        {
            get { return _senderId; }
            set { _senderId = value; }
        }

        private Guid _tenantId;

        public Guid TenantId
        {
            get { return _tenantId; }
            set { _tenantId = value; }
        }

        /// <summary>
        /// Stays null until set, and its base type lets it hold a MailMessage or
        /// PushNotificationMessage instance as well.
        /// </summary>
        private NotificationMessage _notification;

        public NotificationMessage Notification
        {
            get { return _notification; }
            set { _notification = value; }
        }
    }
}
