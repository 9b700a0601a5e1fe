/*
 * Serializable package operation carrying create-or-update requests for data domains, held in a
 * list that starts empty.
 */
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Templates.Operations.DataDomains
{
    [Serializable]
    public class UpdateDataDomainsOperationMessage : PackageOperationMessage
    {
        List<CreateUpdateTemplateDataDomainRequest> dataDomains = new List<CreateUpdateTemplateDataDomainRequest>();

        public UpdateDataDomainsOperationMessage() { }
        /// <summary>
        /// Stores the given list by reference, so later changes by the caller show through, and a
        /// null argument replaces the empty default.
        /// </summary>
        public UpdateDataDomainsOperationMessage(List<CreateUpdateTemplateDataDomainRequest> dataDomains)
        {
            DataDomains = dataDomains;
        }

        public List<CreateUpdateTemplateDataDomainRequest> DataDomains { get => dataDomains; set => dataDomains = value; }
    }
}
