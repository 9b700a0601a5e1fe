/*
 * Declares storage access for License objects: listing, lookup, existence, disabling, log writing
 * and reading, the monthly start date and available AI credits. Every member runs inside a
 * caller-supplied DataAccessContext.
 */
using Qframework.Common.DataLayer;
using Qframework.Common.Security.Licenses;
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Configuration;

namespace Fennorix.DataLayer.Licenses
{
    public interface ILicenseDataAdapter : IDataAdapter<License>
    {
        /// <summary>
        /// The getInactiveLicenses flag decides whether inactive licenses are included in the list.
        /// </summary>
        List<License> GetAll(bool getInactiveLicenses, DataAccessContext context);
        void WriteLogEntry(LicenseLogEntry licenseLogEntry, DataAccessContext context);
        List<LicenseLogEntry> GetAllLogEntries(DataAccessContext context); 
        /// <summary>
        /// Returns only a bool for a given entry count, leaving the check itself to the
        /// implementation.
        /// </summary>
        bool IsValidAllLicensesLogEntriesCount(int entriesCount, DataAccessContext context);
        License GetLicense(Guid licenseId, DataAccessContext context);
        bool Exists(Guid licenseId, DataAccessContext context);
        /// <summary>
        /// Nullable return, so callers must handle the case of no start date.
        /// </summary>
        DateTime? GetLicenseMonthlyStartDate(DataAccessContext context);
        void DisableLicense(Guid licenseId, DataAccessContext context);
        int GetAvailableAICredits(DataAccessContext context);
    }
}
