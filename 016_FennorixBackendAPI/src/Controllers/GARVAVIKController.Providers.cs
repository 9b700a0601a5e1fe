using System;
using System.Collections.Generic;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.Export.Messages.Organization;
using Qframework.BusinessLayer.Messages.Security;
using Fennorix.Common;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The organization administrator's directory explorer over a stored security provider, the
    /// role and member lists of the site's pickers and the roles' operations on the tool.
    /// </summary>
    public partial class GARVAVIKController
    {
        /// <summary>
        /// PUT lets the request message bind from the body; only read rights are needed.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Read)]
        public OrganizationNodeMessage GetLdapRootNode(LdapNodeRequest request)
        {
            // Uses the controller's SecurityProviderAction, while the role and member calls below
            // build a new action per request from ActionId.
            return this.SecurityProviderAction.GetLdapRootNode(request);
        }

        [HttpPut]
        [Session(ToolOperation.Read)]
        public List<ILdapItem> GetLdapNodeChildren(LdapNodeRequest request)
        {
            return this.SecurityProviderAction.GetLdapNodeChildren(request);
        }

        [HttpPut]
        [Session(ToolOperation.Read)]
        public List<UserMessage> GetLdapNodeUsers(LdapNodeRequest request)
        {
            return this.SecurityProviderAction.GetLdapNodeUsers(request);
        }

        [HttpPut]
        [Session(ToolOperation.Read)]
        public SecurityRoleMessage GetSecurityRoles(SecurityRoleListRequest request)
        {
            return new SecurityRoleAction(this.ActionId).GetSecurityRoles(request);
        }

        [HttpGet]
        [Session(ToolOperation.Read)]
        public SecurityRoleMessage GetToolSecurityRoles(SecurityToolOperationRequest request)
        {
            return new SecurityRoleAction(this.ActionId).GetToolSecurityRoles(request);
        }

        /// <summary>
        /// The only call here that needs Write rather than Read.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.Write)]
        public void UpdateToolSecurityRoles(SecurityToolOperationRequest request)
        {
            new SecurityRoleAction(this.ActionId).UpdateToolSecurityRoles(request);
        }

        /// <summary>
        /// The members whose name holds the search text.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        public List<SimpleSecurityMemberMessage> GetSecurityMembers(string search, bool isMultivalued)
        {
            // Members are matched by name through FilterName and returned in the simple form.
            return new SecurityMemberAction(this.ActionId).GetSimpleSecurityMembers(new SecurityMembersListRequest { FilterName = search });
        }
    }
}
