/*
 * Describes one push subscription: an Id, the PushNotificationServiceType it uses and its Token
 * string. PushNotificationMessage holds a list of these.
 */
using System;
using Qframework.Common;

namespace Qframework.BackEnd.Messages
{
    [Serializable]
    public class NotificationSubscriptionMessage
    {
        private Guid _id;

        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// An unset service type holds the enum's zero value, and an unset Id stays Guid.Empty.
        /// </summary>
        private PushNotificationServiceType _pushNotificationServiceType;

        public PushNotificationServiceType PushNotificationServiceType
        {
            get { return _pushNotificationServiceType; }
            set { _pushNotificationServiceType = value; }
        }

        private string _token;

        public string Token
        {
            get { return _token; }
            set { _token = value; }
        }
    }
}
