using System;

namespace Fennorix.BusinessLayer.Organization
{
    /// <summary>
    /// A user's push subscription, and whether it still receives notifications.
    /// </summary>
    public class NotificationSubscription : NotificationSubscriptionBase
    {
        public Guid UserId { get; set; }

        public bool IsActive { get; set; }

        public DateTime Created { get; set; }
    }
}
