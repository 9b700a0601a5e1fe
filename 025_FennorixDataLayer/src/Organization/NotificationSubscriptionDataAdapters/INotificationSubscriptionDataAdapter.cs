/*
 * Declares storage access for NotificationSubscription objects: per-user listings, activation by
 * token, and removal by user, by subscription ids or by token strings.
 */
using Fennorix.BusinessLayer.Organization;
using Qframework.Common.DataLayer;
using System;
using System.Collections.Generic;

namespace Fennorix.DataLayer.Organization.NotificationSubscriptionDataAdapters
{
    /// <summary>
    /// DataAdapter for NotificationSubscriptions.
    /// </summary>
    public interface INotificationSubscriptionDataAdapter : IDataAdapter<NotificationSubscription>
    {

        /// <summary>
        /// Returns the base type NotificationSubscriptionBase, not full subscriptions, for a user's
        /// active tokens.
        /// </summary>
        List<NotificationSubscriptionBase> GetActiveSubscriptionTokensByUser(Guid userId, DataAccessContext context);

        /// <summary>
        /// getOnlyActive decides whether inactive subscriptions are also returned.
        /// </summary>
        List<NotificationSubscription> GetSubscriptionsByUser(Guid userId, bool getOnlyActive, DataAccessContext context);

        void DeleteUserNotificationSubscriptions(Guid userId, DataAccessContext context);

        /// <summary>
        /// Two DropNotificationSubscriptions overloads differ only by list element type: Guid ids
        /// here, token strings in the later one.
        /// </summary>
        void DropNotificationSubscriptions(List<Guid> notificationSubscriptionsIds, DataAccessContext context);

        /// <summary>
        /// Keyed by the token string, not by subscription id or user.
        /// </summary>
        void SetIsActive(string subscriptionToken, bool isActive, DataAccessContext context);
        void DropNotificationSubscriptions(List<string> invalidTokens, DataAccessContext context);
    }
}
