using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// The history of a package.
    /// </summary>
    public class PackageLogModel
    {
        public List<PackageLogEntryModel> Entries { get; set; } = new List<PackageLogEntryModel>();

        public bool IsValidEntriesCount { get; set; }
    }
}
