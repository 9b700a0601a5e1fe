using System;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// A step of a template version: the version as PackageId and the step's id.
    /// </summary>
    [Serializable]
    public class TemplateStepRequest : BaseRequestWithSession, IPackageRequest
    {
        public Guid PackageId { get; set; }

        public long PackageCorrelativeId { get; set; }

        public Guid TemplateStepId { get; set; }
    }
}
