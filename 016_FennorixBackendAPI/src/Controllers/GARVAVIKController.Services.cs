using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Organization;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.Common;
using Qframework.BusinessLayer.Messages.Security;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The user, role and member look-ups that the ASMX and REST services call, in the forms their
    /// connectors call them.
    /// </summary>
    public partial class GARVAVIKController
    {
        /// <summary>
        /// PUT lets the request message bind from the body; only read rights are needed.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Read)]
        public UserRequestResponse GetUserByLogon(UserByLogonRequest req)
        {
            return this.UserAction.GetUserByLogon(req);
        }

        [HttpPut]
        [Session(ToolOperation.Read)]
        public List<SimpleUserMessage> GetUsersByExtendedProperties(UsersByExtendedPropertiesRequest req)
        {
            return this.UserAction.GetUsersByExtendedProperties(req);
        }

        /// <summary>
        /// A plain Guid on a GET, so userId binds from the query string.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        public List<SimpleSecurityRoleMessage> GetSecurityRolesWithUser(System.Guid userId)
        {
            return this.UserAction.GetSecurityRolesWithUserById(userId);
        }

        /// <summary>
        /// Shares its name with the search-text overload in the other part of this class; this one
        /// takes a full request by PUT and returns member models.
        /// </summary>
        [HttpPut]
        [Session(ToolOperation.Read)]
        public List<SecurityMemberModel> GetSecurityMembers(SecurityMembersListRequest req)
        {
            return new SecurityMemberAction(this.ActionId).GetSecurityMembersModel(req);
        }
    }
}
