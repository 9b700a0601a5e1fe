using System;
using System.Runtime.Serialization;

namespace Qframework.Common.Exceptions
{
	/// <summary>
	/// The session a request names has expired or been closed on the server.
	/// </summary>
	[Serializable]
	public class SessionExpiredException : FunctionalException
	{
		public SessionExpiredException()
		{
		}

		public SessionExpiredException(string message) : base(message)
		{
		}

		protected SessionExpiredException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
