using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.Common;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.BusinessLayer.Messages.Security;
using System.Web.Http;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The portal's tool settings page: the roles that hold the web site's tool operations, read and saved.
    /// </summary>
    public partial class WebSiteController
    {
        [HttpGet]
        [Session(ToolOperation.EditSettings)]
        public SecurityRoleMessage GetToolSecurityRoles(SecurityToolOperationRequest request)
        {
            return new SecurityRoleAction(this.ActionId).GetToolSecurityRoles(request);
        }

        [HttpPost]
        [Session(ToolOperation.EditSettings)]
        public void UpdateToolSecurityRoles(SecurityToolOperationRequest request)
        {
            new SecurityRoleAction(this.ActionId).UpdateToolSecurityRoles(request);
        }
    }
}
