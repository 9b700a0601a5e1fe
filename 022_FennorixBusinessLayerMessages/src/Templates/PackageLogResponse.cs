using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// The log of a package, oldest entry first.
    /// </summary>
    [Serializable]
    public class PackageLogResponse
    {
        public Guid PackageId { get; set; }

        public List<PackageLogEntryMessage> Entries { get; set; } = new List<PackageLogEntryMessage>();
    }
}
