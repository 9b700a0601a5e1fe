using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.License;
using Fennorix.DataLayer.Organization;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Licenses.LicenseUsageHistorySumUpDataAdapter
{
    /// <summary>
    /// A tenant's enabled users of each day in portable SQL.
    /// </summary>
    public class LicenseUsageHistorySumUpDataAdapter : ILicenseUsageHistorySumUpDataAdapter
    {
        /// <summary>
        /// Every read and write in this class is scoped to this tenant.
        /// </summary>
        public Guid TenantId { get; set; }

        public virtual List<LicenseUsageHistorySumUp> GetLicenseUsageSumUp(int monthsCount, DataAccessContext context)
        {
            // The cutoff day is included. With monthsCount 12 on 15 May 2024, rows from 15 May
            // 2023 are returned, oldest first.
            return OrganizationSql.Read("SELECT day, enabled_users FROM license_usage_history_sum_up WHERE tenant_id = @tenant AND day >= @from ORDER BY day",
                reader => new LicenseUsageHistorySumUp { Date = reader.GetDateTime(0), EnabledUsers = reader.GetInt32(1) }, context,
                "tenant", TenantId, "from", DateTime.UtcNow.Date.AddMonths(-monthsCount));
        }

        /// <summary>
        /// Records today's count of enabled users, replacing one taken earlier today.
        /// </summary>
        public virtual void UpdateSumUp(int enabledUsers, DataAccessContext context)
        {
            // Both statements share this array, so the insert writes the same UTC day that the
            // update looked for.
            object[] values = { "tenant", TenantId, "day", DateTime.UtcNow.Date, "users", enabledUsers };
            // A row is inserted only when the update changed no row, so sequential calls keep at
            // most one row per tenant and day.
            if (OrganizationSql.Execute("UPDATE license_usage_history_sum_up SET enabled_users = @users WHERE tenant_id = @tenant AND day = @day", context, values) == 0)
                OrganizationSql.Execute("INSERT INTO license_usage_history_sum_up (tenant_id, day, enabled_users) VALUES (@tenant, @day, @users)", context, values);
        }
    }
}
