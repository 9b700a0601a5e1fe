/*
 * Package-property request extended with template-only fields: an error-flow notify flag and the
 * production version id.
 */
using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    [Serializable]
    public class UpdateTemplatePropertiesRequest: UpdatePackagePropertiesRequest
    {
        public bool NotifyErrorFlows { get; set; }
        public Guid ProductionVersionId { get; set; }
        /// <summary>
        /// Reads always yield Template, whatever is assigned.
        /// </summary>
        public override PackageType PackageType => PackageType.Template;
    }
}
