/*
 * Holds the data domain models for an update operation. ToRequest converts each one with
 * ToCreateUpdateRequest, in list order, into an UpdateDataDomainsOperationMessage.
 */
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates.Operations;
using Fennorix.BusinessLayer.Messages.Templates.Operations.DataDomains;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Models.PackageOperations.DataDomains
{
    public class UpdateDataDomainsOperationModel : PackageOperationModel
    {
        private List<DataDomainModel> _DataDomains = new List<DataDomainModel>();

        /// <summary>
        /// Even with no explicit base() call, the base parameterless constructor still runs.
        /// </summary>
        public UpdateDataDomainsOperationModel() { }

        public List<DataDomainModel> DataDomains
        {
            get { return this._DataDomains; }
            set { this._DataDomains = value; }
        }

        public override PackageOperationMessage ToRequest()
        {
            // A null DataDomains throws here; an empty list gives an empty message.
            return new UpdateDataDomainsOperationMessage(this.DataDomains.ConvertAll(_ => _.ToCreateUpdateRequest()));
        }
    }
}
