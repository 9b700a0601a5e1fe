using System.Threading.Tasks;
using Fennorix.BusinessLayer.Models.Organization;
using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's notification operations of the Backend API.
    /// </summary>
    public class NotificationActions : FennorixActions
    {
        public NotificationActions()
        {
        }

        public NotificationActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }

        /// <summary>
        /// The subscription is sent as given.
        /// </summary>
        public Task AddPushNotificationSubscription(NotificationSubscriptionModel notificationSubscription)
        {
            return SessionManager.Connector.PostAsync("AddPushNotificationSubscription", notificationSubscription);
        }

        /// <summary>
        /// The push service's client configuration (JSON), null where the tenant has none.
        /// </summary>
        public Task<string> GetFirebaseConfigurationAsync()
        {
            // The tenant needs no argument here.
            return SessionManager.Connector.GetAsync<string>("GetFirebaseConfiguration", new { });
        }

        public Task DeleteNotificationSubscriptions()
        {
            return SessionManager.Connector.PostAsync("DeleteNotificationSubscriptions", new { });
        }

        public Task DeactivateNotificationSubscription(string subscriptionToken)
        {
            // The token is sent as a field named subscriptionToken.
            return SessionManager.Connector.PostAsync("DeactivateNotificationSubscription", new { subscriptionToken });
        }
    }
}
