using System;

namespace Fennorix.BusinessLayer.Models.Security
{
    /// <summary>
    /// A tenant's licence to disable.
    /// </summary>
    public class DisableLicenseModel
    {
        public Guid TenantId { get; set; }

        public Guid LicenseId { get; set; }
    }
}
