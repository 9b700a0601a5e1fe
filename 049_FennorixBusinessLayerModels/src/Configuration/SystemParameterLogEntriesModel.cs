using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Models.Configuration
{
    /// <summary>
    /// A page of system parameter log entries with a flag telling whether the entry count passed validation.
    /// </summary>
    public class SystemParameterLogEntriesModel
    {
        public List<SystemParameterLogEntryModel> LogEntries { get; set; } = new List<SystemParameterLogEntryModel>();
        public bool IsValidLogEntriesCount { get; set; }
    }
}
