using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Configuration;
using Fennorix.Common;
using Fennorix.DataLayer.Organization;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Configuration.SenderConfigurationDataAdapters
{
    /// <summary>
    /// A tenant's own sender settings in portable SQL.
    /// </summary>
    public class SenderConfigurationDataAdapter : GenericDataAdapter<CustomSenderConfiguration>, ISenderConfigurationDataAdapter
    {
        /// <summary>
        /// Every query appends " AND ..." to this text, so each read is limited to the adapter's
        /// TenantId. The column order must match the ordinals in ReadConfiguration.
        /// </summary>
        private const string Columns = "SELECT id, sender_id, type, enabled, configuration FROM custom_sender_configuration WHERE tenant_id = @tenant";

        protected override void FillImplementation(CustomSenderConfiguration persistibleObject, DataAccessContext context)
        {
            // Find(c => true) takes the first row, or null when there is none, and null becomes
            // ObjectNotFoundException. A row of another tenant with the same id is never found.
            CustomSenderConfiguration configuration = OrganizationSql.Read(Columns + " AND id = @id", ReadConfiguration, context, "tenant", TenantId, "id", persistibleObject.Id)
                .Find(c => true) ?? throw new ObjectNotFoundException(persistibleObject.Id.ToString());
            persistibleObject.SenderId = configuration.SenderId;
            persistibleObject.Type = configuration.Type;
            persistibleObject.Enabled = configuration.Enabled;
            persistibleObject.Configuration = configuration.Configuration;
        }

        protected override void DropImplementation(CustomSenderConfiguration persistibleObject, DataAccessContext context)
        {
            OrganizationSql.Execute("DELETE FROM custom_sender_configuration WHERE tenant_id = @tenant AND id = @id", context, "tenant", TenantId, "id", persistibleObject.Id);
        }

        /// <summary>
        /// Stores the settings, replacing those stored under their id.
        /// </summary>
        protected override void UpdateImplementation(CustomSenderConfiguration persistibleObject, DataAccessContext context)
        {
            // The delete-then-insert acts as an upsert. When nothing is stored under the id, the
            // delete removes nothing and the insert creates the row. When something is stored, the
            // tenant keeps a single row per id.
            OrganizationSql.Execute("DELETE FROM custom_sender_configuration WHERE tenant_id = @tenant AND id = @id", context, "tenant", TenantId, "id", persistibleObject.Id);
            // Type is stored as its integer value and ReadConfiguration casts it back, so
            // renumbering SenderType changes the meaning of stored rows.
            OrganizationSql.Execute("INSERT INTO custom_sender_configuration (id, tenant_id, sender_id, type, enabled, configuration) VALUES (@id, @tenant, @sender, @type, @enabled, @configuration)",
                context, "id", persistibleObject.Id, "tenant", TenantId, "sender", persistibleObject.SenderId, "type", (int)persistibleObject.Type, "enabled", persistibleObject.Enabled,
                "configuration", persistibleObject.Configuration);
        }

        /// <summary>
        /// The tenant's settings of the sender, enabled or not; null when it has none.
        /// </summary>
        public virtual CustomSenderConfiguration GetBySenderId(Guid senderId, DataAccessContext context)
        {
            // There is no ORDER BY, so when several rows share the sender, which one comes first
            // is up to the database.
            return OrganizationSql.Read(Columns + " AND sender_id = @sender", ReadConfiguration, context, "tenant", TenantId, "sender", senderId).Find(c => true);
        }

        /// <summary>
        /// Turns the sender's settings on or off.
        /// </summary>
        public virtual void SetEnabled(Guid notificationSenderId, bool isEnabled, DataAccessContext context)
        {
            // This changes every row of the sender for this tenant. It affects no row when the
            // tenant has no settings for it.
            OrganizationSql.Execute("UPDATE custom_sender_configuration SET enabled = @enabled WHERE tenant_id = @tenant AND sender_id = @sender", context,
                "enabled", isEnabled, "tenant", TenantId, "sender", notificationSenderId);
        }

        public virtual List<CustomSenderConfiguration> GetAllEnabled(DataAccessContext context)
        {
            // Sorted by sender_id, so the settings of one sender come together.
            return OrganizationSql.Read(Columns + " AND enabled ORDER BY sender_id", ReadConfiguration, context, "tenant", TenantId);
        }

        public virtual List<CustomSenderConfiguration> GetAllEnabledBySenderId(Guid senderId, DataAccessContext context)
        {
            return OrganizationSql.Read(Columns + " AND enabled AND sender_id = @sender", ReadConfiguration, context, "tenant", TenantId, "sender", senderId);
        }

        /// <summary>
        /// Columns are read by position and must follow the order in Columns.
        /// </summary>
        private static CustomSenderConfiguration ReadConfiguration(IDataReader reader)
        {
            return new CustomSenderConfiguration
            {
                Id = reader.GetGuid(0),
                SenderId = reader.GetGuid(1),
                Type = (SenderType)reader.GetInt32(2),
                Enabled = reader.GetBoolean(3),
                Configuration = OrganizationSql.String(reader, 4)
            };
        }
    }
}
