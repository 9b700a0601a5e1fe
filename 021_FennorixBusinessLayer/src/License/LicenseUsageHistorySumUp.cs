using System;

namespace Fennorix.BusinessLayer.License
{
    /// <summary>
    /// The tenant's enabled users on one day.
    /// </summary>
    public class LicenseUsageHistorySumUp
    {
        public DateTime Date { get; set; }

        public int EnabledUsers { get; set; }
    }
}
