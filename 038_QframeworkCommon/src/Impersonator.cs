using System.Net;

namespace Qframework.Common
{
	/// <summary>
	/// Builds the network credential of a given account. A "DOMAIN\user" name is split into its
	/// domain and user parts; any other form, such as "user@domain", is kept whole as the user name.
	/// </summary>
	public static class Impersonator
	{
		public static NetworkCredential CreateNetworkCredential(string userName, string password)
		{
			int separator = userName == null ? -1 : userName.IndexOf('\\');
			if (separator < 0)
			{
				return new NetworkCredential(userName, password);
			}

			return new NetworkCredential(userName.Substring(separator + 1), password, userName.Substring(0, separator));
		}
	}
}
