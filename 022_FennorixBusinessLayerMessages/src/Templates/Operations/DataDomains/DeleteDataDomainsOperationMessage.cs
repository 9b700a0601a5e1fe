/*
 * Serializable package operation carrying the Guids of data domains to delete, in a list that
 * starts empty.
 */
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Templates.Operations.DataDomains
{
    [Serializable]
    public class DeleteDataDomainsOperationMessage : PackageOperationMessage
    {
        private List<Guid> dataDomainIds = new List<Guid>();

        public DeleteDataDomainsOperationMessage() { }
        /// <summary>
        /// Keeps the caller's list by reference, not a copy, so passing null leaves DataDomainIds
        /// null.
        /// </summary>
        public DeleteDataDomainsOperationMessage(List<Guid> templateDataDomainIds)
        {
            DataDomainIds = templateDataDomainIds;
        }

        public List<Guid> DataDomainIds { get => dataDomainIds; set => dataDomainIds = value; }
    }
}
