/*
 * Routes security-member lookups and resolutions to a SecurityMemberAction made from the gateway's
 * ActionId on every call. Five methods hand over the full request object. GetSecurityMember
 * instead passes on only the request's Item Guid.
 */
using Fennorix.BackEnd.BusinessActions.Security;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Security;
using System;


namespace Fennorix.Backend.BusinessActionsGateway.Security
{
	public class SecurityMemberActionGateway : BaseGateway
	{
		/// <summary>
		/// A new action per read, built from ActionId, so calls share no action instance.
		/// </summary>
		SecurityMemberAction SecurityMemberAction
		{
			get
			{
                return new SecurityMemberAction(ActionId);
			}
		}

        public SecurityMemberMessage GetSecurityMembers(SecurityMembersListRequest req)
		{
			return SecurityMemberAction.GetSecurityMembers(req);
		}

		public List<Guid> ResolveOrganizationNodeMember(AnonymousRequest<Guid> req)
		{
			return SecurityMemberAction.ResolveOrganizationNodeMember(req);
		}

		public List<Guid> ResolveSecurityMember(AnonymousRequest<Guid> req)
		{
			return SecurityMemberAction.ResolveSecurityMember(req);
		}

		public List<SimpleSecurityMemberMessage> GetSecurityMembersById(AnonymousRequest<List<Guid>> req)
		{
			return SecurityMemberAction.GetSecurityMembersById(req);
		}

		public SimpleSecurityMemberMessage GetSecurityMember(GenericItemRequest<Guid> req)
		{
			// Passes on just the Item Guid and returns a single member message rather than a list.
			return SecurityMemberAction.GetSecurityMemberById(req.Item);
		}

		public SecurityMemberMessage GetUsersWithNodeOperation(SecurityMemberstWithPermissionRequest req)
		{
			return SecurityMemberAction.GetUsersWithNodeOperation(req);
		}


    }
}
