using System;
using System.Runtime.Serialization;

namespace Qframework.Common.Exceptions
{
	[Serializable]
	public class TechnicalException : Exception
	{
		public TechnicalException()
		{
		}

		public TechnicalException(string message) : base(message)
		{
		}

		public TechnicalException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// traceException false leaves tracing to the caller, which has traced the cause already.
		/// </summary>
		public TechnicalException(string message, bool traceException) : base(message)
		{
			if (traceException)
				Tracer.Instance.Trace(message, this);
		}

		protected TechnicalException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
