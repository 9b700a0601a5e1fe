/*
 * Serves data domain queries through a DataDomainAction that is rebuilt from ActionId on each
 * call. The two list queries pass the whole package request. The render info query passes only the
 * request's item id and package id.
 */
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;    
using Qframework.BusinessLayer.Messages;
using Qframework.BusinessLayer.Messages.Interaction;

namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
    public class DataDomainActionGateway : BaseGateway
    {
        DataDomainAction DataDomainAction { get { return new DataDomainAction(ActionId); } }

        public DataDomainMessage GetDataDomains(SimplePackageRequestResponse req)
        {
            return DataDomainAction.GetDataDomains(req);
        }

        public DataDomainMessage  GetInheritedDataDomains(SimplePackageRequestResponse req)
        {
            return DataDomainAction.GetInheritedDataDomains(req);
        }

        /// <summary>
        /// Passes ItemId first and PackageId second, taken from the same PackageItemRequest.
        /// </summary>
        public DataRenderInfoMessage GetDataDomainRenderInfo(PackageItemRequest req)
        {
            return DataDomainAction.GetDataDomainRenderInfoById(req.ItemId, req.PackageId);
        }
    }
}
