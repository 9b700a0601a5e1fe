using System;

namespace Qframework.Common
{
	public interface ITracer
	{
		event HostTraceEventHandler HostTrace;
		void StartHostTrace(string fileName, TraceLevel level, bool windowsLog);
		void StartHostTrace(TraceLevel level, bool windowsLog);
		void StopHostTrace();
		void Trace(string traceMessage, TraceLevel level);
		void Trace(Exception exception);
		void Trace(string traceMessage, Exception exception);
	}
}
