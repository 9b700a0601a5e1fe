using System;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates.Export
{
    /// <summary>
    /// The package to export, with everything under it.
    /// </summary>
    [Serializable]
    public class ExportPackageRequest : BaseRequestWithSession, IPackageRequest
    {
        public Guid PackageId { get; set; }

        public long PackageCorrelativeId { get; set; }

        public bool Recursive { get; set; }

        public ExportPackageRequest() { }

        public ExportPackageRequest(Guid packageId, bool recursive)
        {
            PackageId = packageId;
            Recursive = recursive;
        }
    }
}
