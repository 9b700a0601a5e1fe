using System.Collections.Generic;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.Export.Messages.Organization;

namespace Fennorix.Backend.BusinessActionsGateway.Security
{
	/// <summary>
	/// Explores a security provider's directory through a SecurityProviderAction bound to the
	/// current ActionId.
	/// </summary>
	public class LdapExplorerActionGateway : BaseGateway
	{
		public OrganizationNodeMessage GetLdapRootNode(LdapNodeRequest req)
		{
			// Each call builds a fresh SecurityProviderAction bound to the current ActionId, so no
			// action state carries over between root, children and users requests.
			return new SecurityProviderAction(ActionId).GetLdapRootNode(req);
		}

		public List<ILdapItem> GetLdapNodeChildren(LdapNodeRequest req)
		{
			return new SecurityProviderAction(ActionId).GetLdapNodeChildren(req);
		}

		public List<UserMessage> GetLdapNodeUsers(LdapNodeRequest req)
		{
			return new SecurityProviderAction(ActionId).GetLdapNodeUsers(req);
		}
	}
}
