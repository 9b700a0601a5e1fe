using System;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Export.Messages.Templates;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates.Export
{
    /// <summary>
    /// An exported package (read from its file) to import into the container PackageId. It stands with the
    /// export messages, which refer to the business-layer messages.
    /// </summary>
    [Serializable]
    public class ImportPackageRequest : BaseRequestWithSession, IPackageRequest
    {
        public Guid PackageId { get; set; }

        public long PackageCorrelativeId { get; set; }

        public PackageMessage Package { get; set; }

        public bool CreateCopy { get; set; }

        public bool UpdateParameters { get; set; }

        public bool FixMissingReferences { get; set; }

        public ImportPackageRequest() { }

        public ImportPackageRequest(Guid packageId, bool createCopy, bool updateParameters, PackageMessage package, bool fixMissingReferences)
        {
            PackageId = packageId;
            CreateCopy = createCopy;
            UpdateParameters = updateParameters;
            Package = package;
            FixMissingReferences = fixMissingReferences;
        }
    }
}
