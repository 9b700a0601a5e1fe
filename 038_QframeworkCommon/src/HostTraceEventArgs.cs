using System;

namespace Qframework.Common
{
	/// <summary>
	/// Message is set once at construction and cannot change afterwards.
	/// </summary>
	public class HostTraceEventArgs : EventArgs
	{
		public HostTraceEventArgs(string message)
		{
			Message = message;
		}

		public string Message { get; private set; }
	}
}
