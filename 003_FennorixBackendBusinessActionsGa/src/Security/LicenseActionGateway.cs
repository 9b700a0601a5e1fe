/*
 * Serves one query: the enabled-user count, by handing the caller's request as-is to a
 * LicenseActions built from the gateway's ActionId.
 */
using Fennorix.BackEnd.BusinessActions.Security;
using Qframework.BackEnd.Messages;


namespace Fennorix.Backend.BusinessActionsGateway.Security
{
	public class LicenseActionGateway : BaseGateway
	{
        LicenseActions LicenseActions
		{
			get
			{
                return new LicenseActions(ActionId);
			}
		}

        public int GetEnabledUserCount(VoidRequest req)
        {
			return LicenseActions.GetEnabledUserCount(req);
        }
    }
}
