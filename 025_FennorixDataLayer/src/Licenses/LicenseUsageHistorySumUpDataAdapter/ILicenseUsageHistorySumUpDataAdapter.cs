/*
 * Declares one read of summed license usage over a given number of months, run in the caller's
 * DataAccessContext.
 */
using Fennorix.BusinessLayer.License;
using Qframework.Common.DataLayer;
using System.Collections.Generic;

namespace Fennorix.DataLayer.Licenses.LicenseUsageHistorySumUpDataAdapter
{
    public interface ILicenseUsageHistorySumUpDataAdapter
    {
        List<LicenseUsageHistorySumUp> GetLicenseUsageSumUp(int monthsCount, DataAccessContext context);
    }
}
