using System;
using System.Collections.Generic;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Organization;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.Common;
using Qframework.BusinessLayer.Messages.Security;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The organization reads of the sites' pickers (QControls): a node's tree and the user's
    /// operations on it, members by name and a user's groups.
    /// </summary>
    public partial class WebSiteController
    {
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<string> GetMyOrganizationNodeSecurityDescriptor(Guid nodeId)
        {
            return new SecurityAction(ActionId).GetMyOrganizationNodeSecurityDescriptorById(nodeId);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public OrganizationNodeRequestResponse GetOrganizationNodeChildren(OrganizationNodeChildrenRequest req)
        {
            return new OrganizationAction(ActionId).GetOrganizationNodeChildren(req);
        }

        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public SecurityMemberMessage GetSecurityMembers(SecurityMembersListRequest req)
        {
            return SecurityMemberAction.GetSecurityMembers(req);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<SimpleSecurityMemberMessage> GetGroupsWithUser(Guid userId)
        {
            return UserAction.GetGroupsWithUserById(userId);
        }
    }
}
