using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.Common;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.BusinessLayer.Messages.Security;
using System.Web.Http;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The system admin site's Settings page: the roles that hold the tool's operations, read and saved.
    /// </summary>
    public partial class SAMController
    {
        [HttpGet]
        [Session(ToolOperation.View)]
        public SecurityRoleMessage GetToolSecurityRoles(SecurityToolOperationRequest request)
        {
            return new SecurityRoleAction(this.ActionId).GetToolSecurityRoles(request);
        }

        [HttpPost]
        [Session(ToolOperation.Modification)]
        public void UpdateToolSecurityRoles(SecurityToolOperationRequest request)
        {
            new SecurityRoleAction(this.ActionId).UpdateToolSecurityRoles(request);
        }
    }
}
