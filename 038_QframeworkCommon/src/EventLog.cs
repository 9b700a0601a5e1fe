using System;
using System.Diagnostics;

namespace Qframework.Common
{
	/// <summary>
	/// Writes to the operating system's event log under the running program's name.
	/// </summary>
	public static class EventLog
	{
		public static void LogEvent(string message, EventLogEntryType type)
		{
			System.Diagnostics.EventLog.WriteEntry(AppDomain.CurrentDomain.FriendlyName, message, type);
		}
	}
}
