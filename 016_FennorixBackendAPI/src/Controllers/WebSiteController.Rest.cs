using Fennorix.Backend.API.Filters;
using Fennorix.Backend.API.Handlers;
using Fennorix.BackEnd.BusinessActions.Organization;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.Common;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Http;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The operations the public REST API (066) and the ASMX services (065) call by name on the web site's controller.
    /// </summary>
    public partial class WebSiteController
    {
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        [OrganizationNodeValidation(OrganizationNodeOperation.Read, OrganizationNodeRequestType.Organization, OrganizationNodeIdPosition.Reserved)]
        public List<SimpleUserMessage> GetUsersInGroup(GroupUsersRequest req)
        {
            return new GroupAction(this.ActionId).GetUsersInGroup(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public FlowMessage GetNewFlow(NewFlowRequest req)
        {
            // A request without a version starts the template's production version.
            if (req.VersionId == System.Guid.Empty)
                req.VersionId = ((Fennorix.BusinessLayer.Messages.Templates.TemplateRequestResponse)PackageAction.GetPackageById(req.TemplateId)).ProductionVersionId;
            return FlowAction.GetNewFlow(req);
        }
    }
}
