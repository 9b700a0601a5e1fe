using System;
using Fennorix.DataLayer.Organization;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Licenses.GuestExecutionPointsBalanceDataAdapter
{
    /// <summary>
    /// The execution points guests have used on each licence of a tenant, in portable SQL.
    /// </summary>
    public class GuestLicenseUsageDataAdapter : IGuestLicenseUsageDataAdapter
    {
        public Guid TenantId { get; set; }

        /// <summary>
        /// The points used on the licence; none before the first guest execution.
        /// </summary>
        public virtual decimal Get(Guid licenseId, DataAccessContext context)
        {
            object points = OrganizationSql.Scalar("SELECT execution_points FROM guest_license_usage WHERE tenant_id = @tenant AND license_id = @license", context,
                "tenant", TenantId, "license", licenseId);
            return points == null ? 0 : Convert.ToDecimal(points);
        }

        public virtual void Add(Guid licenseId, decimal executionPoints, DataAccessContext context)
        {
            OrganizationSql.Execute("INSERT INTO guest_license_usage (tenant_id, license_id, execution_points) VALUES (@tenant, @license, @points)", context,
                "tenant", TenantId, "license", licenseId, "points", executionPoints);
        }

        public virtual void Update(Guid licenseId, decimal executionPoints, DataAccessContext context)
        {
            OrganizationSql.Execute("UPDATE guest_license_usage SET execution_points = @points WHERE tenant_id = @tenant AND license_id = @license", context,
                "tenant", TenantId, "license", licenseId, "points", executionPoints);
        }
    }
}
