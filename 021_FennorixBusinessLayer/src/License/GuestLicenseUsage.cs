using System;

namespace Fennorix.BusinessLayer.License
{
    /// <summary>
    /// The execution points a guest's step used on one licence.
    /// </summary>
    public class GuestLicenseUsage
    {
        public Guid LicenseId { get; set; }

        public decimal ExecutionPoints { get; set; }
    }
}
