/*
 * Forwards security role reads and updates for packages, tools and organization nodes to a
 * SecurityRoleAction built on each call from the inherited ActionId. Each get/update pair shares
 * one request type, and the updates return only a VoidResponse. Most methods pass req whole, and
 * GetSecurityRole alone unwraps req.Item first. The gateway keeps no state.
 */
namespace Fennorix.Backend.BusinessActionsGateway.Security
{
    using System;
    using System.Collections.Generic;
    using Qframework.BackEnd.Messages;
    using Fennorix.BackEnd.BusinessActions.Security;
    using Fennorix.BusinessLayer.Messages.Security;
    using Qframework.BusinessLayer.Messages.Security;

    public class SecurityRoleActionGateway : BaseGateway
    {
        /// <summary>
        /// Builds a fresh SecurityRoleAction on each property read, from the ActionId value current
        /// at the call.
        /// </summary>
        private SecurityRoleAction SecurityRoleAction => new SecurityRoleAction(ActionId);

        public SecurityRoleMessage GetSecurityRoles(SecurityRoleListRequest req)
        {
            return SecurityRoleAction.GetSecurityRoles(req);
        }

        public SecurityRoleMessage GetPackageSecurityRoles(SecurityPackageOperationRequest req)
        {
            return SecurityRoleAction.GetPackageSecurityRoles(req);
        }

        public VoidResponse UpdatePackageSecurityRoles(SecurityPackageOperationRequest req)
        {
            return SecurityRoleAction.UpdatePackageSecurityRoles(req);
        }

        public SecurityRoleMessage GetToolSecurityRoles(SecurityToolOperationRequest req)
        {
            return SecurityRoleAction.GetToolSecurityRoles(req);
        }

        public VoidResponse UpdateToolSecurityRoles(SecurityToolOperationRequest req)
        {
            return SecurityRoleAction.UpdateToolSecurityRoles(req);
        }

        /// <summary>
        /// Passes only req.Item to GetSimpleSecurityRoleById, so a null req throws a
        /// NullReferenceException here.
        /// </summary>
        public SimpleSecurityRoleMessage GetSecurityRole(GenericItemRequest<Guid> req)
        {
            return this.SecurityRoleAction.GetSimpleSecurityRoleById(req.Item);
        }

        /// <summary>
        /// Unlike GetSecurityRole, this forwards the whole
        /// GenericItemRequest&lt;List&lt;Guid&gt;&gt; and does not unwrap the list.
        /// </summary>
        public List<SimpleSecurityRoleMessage> GetSecurityRolesById(GenericItemRequest<List<Guid>> req)
        {
            return this.SecurityRoleAction.GetSecurityRolesById(req);
        }

        /// <summary>
        /// Returns the action's SecurityMemberMessage for the SecurityRoleRequest unchanged.
        /// </summary>
        public SecurityMemberMessage ResolveAllowedUsers(SecurityRoleRequest req)
        {
            return this.SecurityRoleAction.ResolveAllowedUsers(req);
        }

        public VoidResponse UpdateOrganizationNodeSecurityRoles(SecurityOrganizationNodeOperationRequest req)
        {
            return this.SecurityRoleAction.UpdateOrganizationNodeSecurityRoles(req);
        }

        public SecurityRoleMessage GetOrganizationNodeSecurityRoles(SecurityOrganizationNodeOperationRequest req)
        {
            return this.SecurityRoleAction.GetOrganizationNodeSecurityRoles(req);
        }
    }
}
