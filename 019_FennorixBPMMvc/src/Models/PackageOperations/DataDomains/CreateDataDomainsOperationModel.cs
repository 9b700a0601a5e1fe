/*
 * Holds the data domain models for a create operation. ToRequest wraps them in a
 * CreateDataDomainsOperationMessage, converting each model with ToCreateUpdateRequest and keeping
 * list order.
 */
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates.Operations;
using Fennorix.BusinessLayer.Messages.Templates.Operations.DataDomains;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Models.PackageOperations.DataDomains
{
    public class CreateDataDomainsOperationModel : PackageOperationModel
    {
        private List<DataDomainModel> _DataDomains = new List<DataDomainModel>();

        public CreateDataDomainsOperationModel() : base() { }
        
        public List<DataDomainModel> DataDomains
        {
            get { return this._DataDomains; }
            set { this._DataDomains = value; }
        }

        public override PackageOperationMessage ToRequest()
        {
            // An empty list gives a message with no requests. A null DataDomains, which the setter
            // allows, throws here.
            return new CreateDataDomainsOperationMessage(this.DataDomains.ConvertAll(_ => _.ToCreateUpdateRequest()));
        }
    }
}
