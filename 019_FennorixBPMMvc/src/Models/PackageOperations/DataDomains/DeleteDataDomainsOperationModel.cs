/*
 * Holds the ids of the data domains to delete. ToRequest passes that list straight into a
 * DeleteDataDomainsOperationMessage.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates.Operations;
using Fennorix.BusinessLayer.Messages.Templates.Operations.DataDomains;

namespace Fennorix.BPM.Mvc.Models.PackageOperations.DataDomains
{
    public class DeleteDataDomainsOperationModel : PackageOperationModel
    {
        /// <summary>
        /// Starts empty so a freshly built model has a usable list. The setter can still replace it
        /// with null, and that null is passed to the message.
        /// </summary>
        private List<Guid> _DataDomainIds = new List<Guid>();

        public DeleteDataDomainsOperationModel() : base() { }
        
        public List<Guid> DataDomainIds
        {
            get { return this._DataDomainIds; }
            set { this._DataDomainIds = value; }
        }

        public override PackageOperationMessage ToRequest()
        {
            return new DeleteDataDomainsOperationMessage(this.DataDomainIds);
        }
    }
}
