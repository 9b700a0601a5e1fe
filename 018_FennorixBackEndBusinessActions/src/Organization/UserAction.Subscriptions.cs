using System;
using Fennorix.BusinessLayer.Models.Organization;
using Fennorix.BusinessLayer.Organization;
using Fennorix.DataLayer;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Organization
{
    public partial class UserAction
    {
        /// <summary>
        /// Stores the current user's push subscription, active; a token already stored is replaced.
        /// </summary>
        public void AddPushNotificationSubscription(NotificationSubscriptionModel notificationSubscription)
        {
            using (var context = new DataAccessContext())
            {
                // The request gives only the service type and token; the owner comes from the
                // session, and the Id, active state and UTC time are set here whatever the client
                // sent.
                DataAdapterFactory.Instance.GetNotificationSubscriptionDataAdapter(TenantId).Update(new NotificationSubscription
                {
                    Id = Guid.NewGuid(),
                    UserId = UserId,
                    PushNotificationServiceType = notificationSubscription.PushNotificationServiceType,
                    Token = notificationSubscription.Token,
                    IsActive = true,
                    Created = DateTime.UtcNow
                }, context);
            }
        }
    }
}
