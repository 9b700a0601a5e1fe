using System.Collections.Generic;
using System.Reflection;
using Qframework.BackEnd.Messages.Security;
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

		/// <summary>
		/// The tool whose user is logged on, the dispatcher that reaches its server and the session
		/// the server opened; the session is null while none is open.
		/// </summary>
		public static string ToolName { get; set; }

		public static IActionDispatcher Dispatcher { get; set; }

		public static SessionResponse Session { get; set; }

		public static string ToolVersion
		{
			get { return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version.ToString(); }
		}
	}
}
