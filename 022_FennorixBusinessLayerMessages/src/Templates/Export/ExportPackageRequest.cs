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

        /// <summary>
        /// Whether the packages under it are read through too; true unless the caller says not.
        /// </summary>
        public bool Recursive { get; set; } = true;

        public ExportPackageRequest() { }

        public ExportPackageRequest(Guid packageId, bool recursive)
        {
            PackageId = packageId;
            Recursive = recursive;
        }
    }
}
