/*
 * Persistence contract for notification senders, extending the base IDataAdapter operations for
 * NotificationSender. Reads come in two kinds: lookups by name, type or external-notification use,
 * and tenant-specific lookups that take the tenant id as an argument.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Configuration;
using Fennorix.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Configuration.SenderDataAdapters
{
    public interface INotificationSenderDataAdapter : IDataAdapter<NotificationSender>
    {
        List<NotificationSender> GetAll(DataAccessContext context);

        /// <summary>
        /// Here and in GetByType and GetForExternalNotifications, getOnlyEnabled defaults to true.
        /// Callers that omit it get enabled senders only and must pass false to include disabled
        /// ones.
        /// </summary>
        List<NotificationSender> GetByName(string name, DataAccessContext context, bool getOnlyEnabled = true);

        List<NotificationSender> GetByType(SenderType type, DataAccessContext context, bool getOnlyEnabled = true);

        List<NotificationSender> GetForExternalNotifications(DataAccessContext context, bool getOnlyEnabled = true);

        List<NotificationSender> GetEnabled(DataAccessContext context);

        void SetEnabled(Guid notificationSenderId, bool isEnabled, DataAccessContext context);

        string GetFirebaseConfiguration(Guid tenantId, DataAccessContext context);

        List<NotificationSender> GetTenantNotificationSenders(Guid tenantId, DataAccessContext context);

        List<NotificationSender> GetEnabledTenantNotificationSenders(Guid tenantId, DataAccessContext context);

        NotificationSender GetTenantNotificationSender(Guid senderId, Guid tenantId, DataAccessContext context);
    }
}
