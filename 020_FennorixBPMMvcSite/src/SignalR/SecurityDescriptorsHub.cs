/*
 * Lets SignalR clients of securityDescriptorHub fetch the descriptor stored under their own
 * identity name.
 */
namespace Fennorix.BPM.Mvc.Site.SignalR
{
	using Microsoft.AspNet.SignalR;
	using Microsoft.AspNet.SignalR.Hubs;

	[HubName("securityDescriptorHub")]
	public class SecurityDescriptorsHub : Hub
	{
		private readonly SecurityDescriptors _securityDescriptors;

		public SecurityDescriptorsHub(SecurityDescriptors securityDescriptors)
		{
			_securityDescriptors = securityDescriptors;
		}

		public UserSecurityDescriptor GetMySecurityDescriptor()
		{
			// Returns null when nothing is stored for that name.
			return _securityDescriptors.GetMySecurityDescriptor(Context.User.Identity.Name);
		}
	}
}
