/*
 * Returns the security provider list by passing the caller's request to a SecurityProviderAction
 * built from the gateway's ActionId.
 */
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.BackEnd.Messages;


namespace Fennorix.Backend.BusinessActionsGateway.Security
{
	public class SecurityProviderActionGateway : BaseGateway
	{
		SecurityProviderAction SecurityProviderAction
		{
			get
			{
                return new SecurityProviderAction(ActionId);
			}
		}

		public SecurityProviderMessage GetSecurityProviders(VoidRequest req)
		{
			return SecurityProviderAction.GetSecurityProviders(req);
		}

    }
}
