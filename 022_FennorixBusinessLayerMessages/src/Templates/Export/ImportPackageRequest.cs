using System;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Export.Messages.Templates;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates.Export
{
    /// <summary>
    /// An exported package (read from its file) to import into the container PackageId.
    /// </summary>
    [Serializable]
    public class ImportPackageRequest : BaseRequestWithSession, IPackageRequest
    {
        public Guid PackageId { get; set; }

        public long PackageCorrelativeId { get; set; }

        public PackageMessage Package { get; set; }
    }
}
