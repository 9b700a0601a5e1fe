using System;

namespace Fennorix.BusinessLayer.Models.License
{
    /// <summary>
    /// The tenant's enabled users on one day.
    /// </summary>
    public class LicenseUsageHistorySumUpModel
    {
        public DateTime Date { get; set; }

        public int EnabledUsers { get; set; }
    }
}
