using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Models.Security
{
    /// <summary>
    /// A page of licence log entries with a flag telling whether the entry count passed validation.
    /// </summary>
    public class LicenseLogEntriesModel
    {
        public List<LicenseLogEntryModel> LogEntries { get; set; } = new List<LicenseLogEntryModel>();
        public bool IsValidLogEntriesCount { get; set; }
    }
}
