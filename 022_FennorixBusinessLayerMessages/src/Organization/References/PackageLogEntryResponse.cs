using System;
using Fennorix.BusinessLayer.Messages.Templates;

namespace Fennorix.BusinessLayer.Messages.Organization.References
{
    /// <summary>
    /// A package log entry of a user, with its package.
    /// </summary>
    [Serializable]
    public class PackageLogEntryResponse : PackageLogEntryMessage
    {
        public Guid PackageId { get; set; }

        public string PackageName { get; set; }
    }
}
