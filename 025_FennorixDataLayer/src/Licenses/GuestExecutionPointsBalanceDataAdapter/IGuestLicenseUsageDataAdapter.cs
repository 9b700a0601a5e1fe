/*
 * Declares storage access for guest execution points per license: read, add and update, each keyed
 * by the license Guid.
 */
using Fennorix.BusinessLayer.License;
using Qframework.Common.DataLayer;
using System;

namespace Fennorix.DataLayer.Licenses.GuestExecutionPointsBalanceDataAdapter
{
    public interface IGuestLicenseUsageDataAdapter
    {
        decimal Get(Guid licenseId,  DataAccessContext context);
        /// <summary>
        /// Add and Update share a signature, so callers must choose the member themselves.
        /// </summary>
        void Add(Guid licenseId, decimal executionPoints, DataAccessContext context);
        void Update(Guid licenseId, Decimal executionPoints, DataAccessContext context);
    }
}
