/*
 * Serializable package operation that carries a list of data-domain requests, given at
 * construction or filled in later.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates.Actions;

namespace Fennorix.BusinessLayer.Messages.Templates.Operations.DataDomains
{
    [Serializable]
    public class CreateDataDomainsOperationMessage : PackageOperationMessage
    {
        /// <summary>
        /// Leaves the list at its empty default.
        /// </summary>
        public CreateDataDomainsOperationMessage()
        {

        }

        /// <summary>
        /// The initializer runs first, then this replaces its empty list with the one passed, so a
        /// null argument leaves the list null.
        /// </summary>
        public CreateDataDomainsOperationMessage(List<CreateUpdateTemplateDataDomainRequest> dataDomains)
        {
            this.DataDomains = dataDomains;
        }

        public List<CreateUpdateTemplateDataDomainRequest> DataDomains { get; set; } = new List<CreateUpdateTemplateDataDomainRequest>();
    }
}
