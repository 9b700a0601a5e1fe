/*
 * Defines the callback signature for host trace events, taking the sender and a
 * HostTraceEventArgs.
 */
namespace Qframework.Common
{
	#region HostTraceEventHandler
	public delegate void HostTraceEventHandler(object sender, HostTraceEventArgs e);
	#endregion
}
