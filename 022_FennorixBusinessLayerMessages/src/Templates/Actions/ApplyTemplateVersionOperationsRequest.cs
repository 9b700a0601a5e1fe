/*
 * Request naming a template version by id and the package operations to apply to it.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates.Operations;


namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class ApplyTemplateVersionOperationsRequest
    {
        public ApplyTemplateVersionOperationsRequest()
        {
        }

        public ApplyTemplateVersionOperationsRequest(Guid versionId, List<PackageOperationMessage> operations)
        {
            this.VersionId = versionId;
            // Assigns the caller's list itself, replacing the default empty one; passing null
            // leaves Operations null.
            this.Operations = operations;
        }

        public Guid VersionId { get; set; }

        public List<PackageOperationMessage> Operations { get; set; } = new List<PackageOperationMessage>();
    }
}
