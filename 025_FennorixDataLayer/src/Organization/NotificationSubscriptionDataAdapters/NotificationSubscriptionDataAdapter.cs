using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Organization.NotificationSubscriptionDataAdapters
{
    /// <summary>
    /// The push subscriptions of a tenant's users in portable SQL.
    /// </summary>
    public class NotificationSubscriptionDataAdapter : GenericDataAdapter<NotificationSubscription>, INotificationSubscriptionDataAdapter
    {
        /// <summary>
        /// Appended text must start with AND or ORDER BY. Ordinals are those ReadSubscription
        /// reads.
        /// </summary>
        private const string Columns = "SELECT id, service_type, token, user_id, is_active, created FROM notification_subscription WHERE tenant_id = @tenant";

        protected override void FillImplementation(NotificationSubscription persistibleObject, DataAccessContext context)
        {
            // The first matching row, or ObjectNotFoundException carrying the id when there is
            // none.
            NotificationSubscription subscription = OrganizationSql.Read(Columns + " AND id = @id", ReadSubscription, context, "tenant", TenantId, "id", persistibleObject.Id)
                .Find(s => true) ?? throw new ObjectNotFoundException(persistibleObject.Id.ToString());
            persistibleObject.PushNotificationServiceType = subscription.PushNotificationServiceType;
            persistibleObject.Token = subscription.Token;
            persistibleObject.UserId = subscription.UserId;
            persistibleObject.IsActive = subscription.IsActive;
            persistibleObject.Created = subscription.Created;
        }

        protected override void DropImplementation(NotificationSubscription persistibleObject, DataAccessContext context)
        {
            DropNotificationSubscriptions(new List<Guid> { persistibleObject.Id }, context);
        }

        public virtual List<NotificationSubscriptionBase> GetActiveSubscriptionTokensByUser(Guid userId, DataAccessContext context)
        {
            // The same rows as GetSubscriptionsByUser with only active ones kept, cast to the base
            // type.
            return GetSubscriptionsByUser(userId, true, context).Cast<NotificationSubscriptionBase>().ToList();
        }

        public virtual List<NotificationSubscription> GetSubscriptionsByUser(Guid userId, bool getOnlyActive, DataAccessContext context)
        {
            // With @only false, the OR passes every row. With @only true, only active rows pass.
            // Oldest first.
            return OrganizationSql.Read(Columns + " AND user_id = @user AND (is_active OR NOT @only) ORDER BY created", ReadSubscription, context,
                "tenant", TenantId, "user", userId, "only", getOnlyActive);
        }

        public virtual void DeleteUserNotificationSubscriptions(Guid userId, DataAccessContext context)
        {
            OrganizationSql.Execute("DELETE FROM notification_subscription WHERE tenant_id = @tenant AND user_id = @user", context, "tenant", TenantId, "user", userId);
        }

        public virtual void DropNotificationSubscriptions(List<Guid> notificationSubscriptionsIds, DataAccessContext context)
        {
            // One delete per id. An empty list does nothing, and ids the tenant lacks affect no
            // row.
            foreach (Guid id in notificationSubscriptionsIds)
                OrganizationSql.Execute("DELETE FROM notification_subscription WHERE tenant_id = @tenant AND id = @id", context, "tenant", TenantId, "id", id);
        }

        public virtual void SetIsActive(string subscriptionToken, bool isActive, DataAccessContext context)
        {
            // Matched by token, not id, so every tenant row with this token changes.
            OrganizationSql.Execute("UPDATE notification_subscription SET is_active = @active WHERE tenant_id = @tenant AND token = @token", context,
                "active", isActive, "tenant", TenantId, "token", subscriptionToken);
        }

        /// <summary>
        /// Drops the subscriptions whose tokens the push service refused.
        /// </summary>
        public virtual void DropNotificationSubscriptions(List<string> invalidTokens, DataAccessContext context)
        {
            // One delete per token. Every tenant row with that token goes.
            foreach (string token in invalidTokens)
                OrganizationSql.Execute("DELETE FROM notification_subscription WHERE tenant_id = @tenant AND token = @token", context, "tenant", TenantId, "token", token);
        }

        /// <summary>
        /// Stores the subscription, replacing one of the same token.
        /// </summary>
        protected override void UpdateImplementation(NotificationSubscription persistibleObject, DataAccessContext context)
        {
            // Any existing row with this token, whatever its id or user, is removed first. This
            // leaves the token on the row inserted next.
            DropNotificationSubscriptions(new List<string> { persistibleObject.Token }, context);
            // The service type is stored as its enum name, which ReadSubscription parses back.
            OrganizationSql.Execute("INSERT INTO notification_subscription (id, tenant_id, user_id, service_type, token, is_active, created) VALUES (@id, @tenant, @user, @type, @token, @active, @created)", context,
                "id", persistibleObject.Id, "tenant", TenantId, "user", persistibleObject.UserId, "type", persistibleObject.PushNotificationServiceType.ToString(),
                "token", persistibleObject.Token, "active", persistibleObject.IsActive, "created", persistibleObject.Created);
        }

        private static NotificationSubscription ReadSubscription(IDataReader reader)
        {
            return new NotificationSubscription
            {
                Id = reader.GetGuid(0),
                PushNotificationServiceType = GlobalizationHelper.ParseEnum<PushNotificationServiceType>(reader.GetString(1)),
                Token = reader.GetString(2),
                UserId = reader.GetGuid(3),
                IsActive = reader.GetBoolean(4),
                Created = reader.GetDateTime(5)
            };
        }
    }
}
