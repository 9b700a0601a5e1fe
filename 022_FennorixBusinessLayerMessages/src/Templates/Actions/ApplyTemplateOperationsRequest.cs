/*
 * Request naming a template by id and the package operations to apply to it.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates.Operations;


namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class ApplyTemplateOperationsRequest
    {
        public ApplyTemplateOperationsRequest()
        {
        }

        public ApplyTemplateOperationsRequest(Guid templateId, List<PackageOperationMessage> operations)
        {
            this.TemplateId = templateId;
            this.Operations = operations;
        }

        public Guid TemplateId { get; set; }

        /// <summary>
        /// Operations is a public field, not a property, set to an empty list that the two-argument
        /// constructor replaces.
        /// </summary>
        public List<PackageOperationMessage> Operations = new List<PackageOperationMessage>();        
    }
}
