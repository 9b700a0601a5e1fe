using System;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// A parameter, looked up in the package PackageId and the packages above it.
    /// </summary>
    [Serializable]
    public class TemplateParameterRequest : BaseRequestWithSession, IPackageRequest
    {
        public Guid PackageId { get; set; }

        public long PackageCorrelativeId { get; set; }

        public Guid ParameterId { get; set; }
    }
}
