using Qframework.Common;

namespace Fennorix.BusinessLayer.Models.Organization
{
    /// <summary>
    /// A browser's or device's push subscription for the current user: its service and token.
    /// </summary>
    public partial class NotificationSubscriptionModel
    {
        public PushNotificationServiceType PushNotificationServiceType { get; set; }

        public string Token { get; set; }
    }
}
