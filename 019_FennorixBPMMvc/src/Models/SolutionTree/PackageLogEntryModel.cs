using System;
using Qframework.Web.Mvc;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// One action of a package's history.
    /// </summary>
    public class PackageLogEntryModel
    {
        /// <summary>
        /// The entry holds both the package's id and its name, alongside who acted, when and from
        /// where.
        /// </summary>
        public Guid PackageId { get; set; }

        public string PackageName { get; set; }

        public DateTime Timestamp { get; set; }

        public SimpleUserModel User { get; set; }

        public string ActionName { get; set; }

        public string ActionDescription { get; set; }

        public string Source { get; set; }

        public bool IsValid { get; set; }

        /// <summary>
        /// The addresses are plain strings, and no format is checked here.
        /// </summary>
        public string IPAddress { get; set; }

        public string MacAddress { get; set; }

        public string Comment { get; set; }
    }
}
