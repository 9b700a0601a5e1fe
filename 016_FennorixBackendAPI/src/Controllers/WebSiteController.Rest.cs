using Fennorix.Backend.API.Filters;
using Fennorix.Backend.API.Handlers;
using Fennorix.BackEnd.BusinessActions.Organization;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.Common;
using System.Collections.Generic;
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
    }
}
