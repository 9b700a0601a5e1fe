using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Configuration;
using Fennorix.Common;
using Fennorix.DataLayer.Organization;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Configuration.SenderDataAdapters
{
    /// <summary>
    /// The senders of the adapter's tenant (TenantId), as its administration reads and changes them.
    /// </summary>
    public partial class NotificationSenderDataAdapter : INotificationSenderDataAdapter
    {
        /// <summary>
        /// Fill, Drop, GetAll, GetByName, GetForExternalNotifications, GetEnabled and SetEnabled
        /// filter by this property. The methods taking a tenantId argument ignore it.
        /// </summary>
        public Guid TenantId { get; set; }

        public void Fill(NotificationSender entity, DataAccessContext context)
        {
            // The lookup is limited to TenantId, so the id of another tenant's sender ends in
            // ObjectNotFoundException, as an unknown id does.
            NotificationSender sender = GetTenantNotificationSender(entity.Id, TenantId, context) ?? throw new ObjectNotFoundException(entity.Id.ToString());
            entity.TenantId = sender.TenantId;
            entity.Name = sender.Name;
            entity.Type = sender.Type;
            entity.Enabled = sender.Enabled;
            entity.Configuration = sender.Configuration;
        }

        public void Drop(NotificationSender entity, DataAccessContext context)
        {
            OrganizationSql.Execute("DELETE FROM notification_sender WHERE tenant_id = @tenant AND id = @id", context, "tenant", TenantId, "id", entity.Id);
        }

        public virtual List<NotificationSender> GetAll(DataAccessContext context)
        {
            return GetTenantNotificationSenders(TenantId, context);
        }

        public virtual List<NotificationSender> GetByName(string name, DataAccessContext context, bool getOnlyEnabled = true)
        {
            // When @only is false, NOT @only makes the condition true for every row. When it is
            // true, only enabled senders pass. The result is a list because several senders may
            // share a name.
            return Read("SELECT " + Columns + " WHERE tenant_id = @tenant AND name = @name AND (enabled OR NOT @only) ORDER BY name", context,
                OrganizationSql.Parameters(context, "tenant", TenantId, "name", name, "only", getOnlyEnabled));
        }

        public virtual List<NotificationSender> GetForExternalNotifications(DataAccessContext context, bool getOnlyEnabled = true)
        {
            // use_for_external_notifications only filters here and is not among the columns read.
            return Read("SELECT " + Columns + " WHERE tenant_id = @tenant AND use_for_external_notifications AND (enabled OR NOT @only) ORDER BY name", context,
                OrganizationSql.Parameters(context, "tenant", TenantId, "only", getOnlyEnabled));
        }

        public virtual List<NotificationSender> GetEnabled(DataAccessContext context)
        {
            return GetEnabledTenantNotificationSenders(TenantId, context);
        }

        public virtual void SetEnabled(Guid notificationSenderId, bool isEnabled, DataAccessContext context)
        {
            // Rows of other tenants are never changed, even when the id matches.
            OrganizationSql.Execute("UPDATE notification_sender SET enabled = @enabled WHERE tenant_id = @tenant AND id = @id", context,
                "enabled", isEnabled, "tenant", TenantId, "id", notificationSenderId);
        }

        /// <summary>
        /// The configuration of the tenant's enabled Firebase sender; null when it has none.
        /// </summary>
        public virtual string GetFirebaseConfiguration(Guid tenantId, DataAccessContext context)
        {
            // The tenant comes from the argument, not TenantId. Among several enabled Firebase
            // senders, the first by name wins.
            return GetEnabledTenantNotificationsSendersConfigurations(SenderType.Firebase, tenantId, context).Find(sender => true)?.Configuration;
        }

        public virtual List<NotificationSender> GetTenantNotificationSenders(Guid tenantId, DataAccessContext context)
        {
            return Read("SELECT " + Columns + " WHERE tenant_id = @tenant ORDER BY name", context, OrganizationSql.Parameters(context, "tenant", tenantId));
        }

        public virtual List<NotificationSender> GetEnabledTenantNotificationSenders(Guid tenantId, DataAccessContext context)
        {
            return Read("SELECT " + Columns + " WHERE tenant_id = @tenant AND enabled ORDER BY name", context, OrganizationSql.Parameters(context, "tenant", tenantId));
        }
    }
}
