using System;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Organization
{
    /// <summary>
    /// A device subscribed to a user's push notifications: its token at a push service.
    /// </summary>
    public class NotificationSubscriptionBase
    {
        public Guid Id { get; set; }

        public PushNotificationServiceType PushNotificationServiceType { get; set; }

        public string Token { get; set; }
    }
}
