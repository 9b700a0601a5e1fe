using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Configuration;
using Fennorix.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Configuration.SenderDataAdapters
{
    /// <summary>
    /// The notification senders of the tenants (table notification_sender).
    /// </summary>
    public partial class NotificationSenderDataAdapter
    {
        /// <summary>
        /// This holds no SELECT and no WHERE. Callers prefix "SELECT " and add their own condition,
        /// and Read depends on the column order.
        /// </summary>
        private const string Columns = "id, tenant_id, name, type, enabled, configuration FROM notification_sender";

        public virtual NotificationSender GetTenantNotificationSender(Guid senderId, Guid tenantId, DataAccessContext context)
        {
            var list = Read("SELECT " + Columns + " WHERE id = @id AND tenant_id = @tenant", context,
                DataAccessHelper.CreateParameter(context, "id", senderId),
                DataAccessHelper.CreateParameter(context, "tenant", tenantId));
            // An unknown id, or one belonging to another tenant, yields null rather than an
            // exception.
            return list.Count == 0 ? null : list[0];
        }

        public virtual List<NotificationSender> GetEnabledTenantNotificationsSendersConfigurations(SenderType type, Guid tenantId, DataAccessContext context)
        {
            return Read("SELECT " + Columns + " WHERE tenant_id = @tenant AND type = @type AND enabled ORDER BY name", context,
                DataAccessHelper.CreateParameter(context, "tenant", tenantId),
                DataAccessHelper.CreateParameter(context, "type", (int)type));
        }

        /// <summary>
        /// The enabled senders of a type over all tenants (the sender services take theirs).
        /// </summary>
        public virtual List<NotificationSender> GetByType(SenderType type, DataAccessContext context, bool getOnlyEnabled = true)
        {
            // There is no tenant condition, so the list spans every tenant.
            return Read("SELECT " + Columns + " WHERE type = @type AND (enabled OR NOT @only) ORDER BY name", context,
                DataAccessHelper.CreateParameter(context, "type", (int)type),
                DataAccessHelper.CreateParameter(context, "only", getOnlyEnabled));
        }

        /// <summary>
        /// Only configuration is checked for DBNull. The other columns are read directly, so a null
        /// in them fails the read. The using block closes the reader even when a row fails.
        /// </summary>
        private static List<NotificationSender> Read(string sql, DataAccessContext context, params IDataParameter[] parameters)
        {
            var result = new List<NotificationSender>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context, parameters))
            {
                while (reader.Read())
                {
                    result.Add(new NotificationSender
                    {
                        Id = reader.GetGuid(0),
                        TenantId = reader.GetGuid(1),
                        Name = reader.GetString(2),
                        Type = (SenderType)reader.GetInt32(3),
                        Enabled = reader.GetBoolean(4),
                        Configuration = reader.IsDBNull(5) ? null : reader.GetString(5)
                    });
                }
            }
            return result;
        }
    }
}
