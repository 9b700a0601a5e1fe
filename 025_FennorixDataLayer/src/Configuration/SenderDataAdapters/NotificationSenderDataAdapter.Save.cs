using Fennorix.BusinessLayer.Configuration;
using Fennorix.DataLayer.Organization;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Configuration.SenderDataAdapters
{
    /// <summary>
    /// The senders the system administrator saves for the adapter's tenant (TenantId).
    /// </summary>
    public partial class NotificationSenderDataAdapter
    {
        /// <summary>
        /// Replaces the name, type, state, configuration and external use of the tenant's sender of
        /// the entity's id; a sender of a new id is created.
        /// </summary>
        public virtual void Save(NotificationSender entity, bool useForExternalNotifications, DataAccessContext context)
        {
            object[] values = { "id", entity.Id, "tenant", TenantId, "name", entity.Name, "type", (int)entity.Type, "enabled", entity.Enabled,
                "configuration", entity.Configuration, "external", useForExternalNotifications };
            if (OrganizationSql.Execute("UPDATE notification_sender SET name = @name, type = @type, enabled = @enabled, configuration = @configuration, " +
                "use_for_external_notifications = @external WHERE tenant_id = @tenant AND id = @id", context, values) == 0)
                OrganizationSql.Execute("INSERT INTO notification_sender (id, tenant_id, name, type, enabled, configuration, use_for_external_notifications) " +
                    "VALUES (@id, @tenant, @name, @type, @enabled, @configuration, @external)", context, values);
        }
    }
}
