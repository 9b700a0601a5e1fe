using System;

namespace Qframework.Common.Session
{
	/// <summary>
	/// A back-end server a tool connects to, with the way it logs on.
	/// </summary>
	[Serializable]
	public class ServerInfo
	{
		public string ServerName { get; set; }
		public string Port { get; set; }
		public bool IntegratedLogOn { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
		public bool SavePassword { get; set; }
		public string FunctionalGroup { get; set; }
	}
}
