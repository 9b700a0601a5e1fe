using System.Collections.Generic;
using System.Reflection;
using Qframework.Common.Session;

namespace Qframework.Client.Session
{
	/// <summary>
	/// The running tool's connections to back-end servers.
	/// </summary>
	public static class ToolSession
	{
		public static List<ServerInfo> UserConnections { get; } = new List<ServerInfo>();

		/// <summary>
		/// The server the tool connects to without asking, if any.
		/// </summary>
		public static string AutomaticallyConnectTo { get; set; }

		public static string ToolVersion
		{
			get { return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version.ToString(); }
		}
	}
}
