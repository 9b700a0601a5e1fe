using System;

namespace Fennorix.BusinessLayer.Models.Security
{
    /// <summary>
    /// A licence to add to a tenant.
    /// </summary>
    public class LicenseWithTenantRequestModel
    {
        public Guid TenantId { get; set; }

        public string License { get; set; }
    }
}
