namespace Fennorix.BPM.Mvc.Site.SignalR
{
	using System.Collections.Generic;

	/// <summary>
	/// The operations a signed-in user may run, as the pages read them from the hub.
	/// </summary>
	public class UserSecurityDescriptor
	{
		public string UserName { get; set; }

		public List<string> OperationsAllowed { get; set; }
	}
}
