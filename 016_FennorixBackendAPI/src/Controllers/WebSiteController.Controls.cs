using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Organization;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Models.Organization;
using Fennorix.Common;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using Qframework.BusinessLayer.Messages.Security;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The reads of the sites' pickers (QControls): a node's tree and the user's operations on it,
    /// members and roles by name and the system template roles.
    /// </summary>
    public partial class WebSiteController
    {
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<string> GetMyOrganizationNodeSecurityDescriptor(Guid nodeId)
        {
            return new SecurityAction(ActionId).GetMyOrganizationNodeSecurityDescriptorById(nodeId);
        }

        /// <summary>
        /// The enabled members whose name holds the text; only users for a single-valued picker.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<object> GetSecurityMembers(string search, bool isMultivalued)
        {
            // A multivalued picker passes a null member type, meaning any kind, while a
            // single-valued one asks only for users. The member type is marked exclusive in both
            // cases.
            var req = new SecurityMembersListRequest { FilterName = search, FilterOperator = ListFilterOperator.Contains, MemberType = isMultivalued ? (SecurityMemberType?)null : SecurityMemberType.User, IsMemberTypeExclusive = true };
            return SecurityMemberAction.GetSecurityMembers(req).SecurityMember.Rows.Cast<DataRow>().Select(row => (object)new
            {
                // MemberId must be a string column, because the cast throws on any other type,
                // DBNull included.
                Id = new Guid((string)row["MemberId"]),
                Name = row["Name"] as string,
                Description = row["Description"] as string,
                Email = row["Email"] as string,
                SecurityMemberType = (true.Equals(row["IsWorkQueue"]) ? SecurityMemberType.WorkQueue : true.Equals(row["IsNode"]) ? SecurityMemberType.OrganizationNode
                    : true.Equals(row["IsGroup"]) ? SecurityMemberType.Group : SecurityMemberType.User).ToString()
            }).ToList();
        }

        /// <summary>
        /// The list request travels in a PUT body.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.WebSite)]
        public SecurityRoleMessage GetSecurityRoles(SecurityRoleListRequest req)
        {
            return SecurityRoleAction.GetSecurityRoles(req);
        }

        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public TemplateRoleMessage GetTemplateSystemRoles()
        {
            // The system roles need no criteria, so an empty VoidRequest is sent.
            return TemplateRoleAction.GetTemplateSystemRoles(new VoidRequest());
        }
    }
}
