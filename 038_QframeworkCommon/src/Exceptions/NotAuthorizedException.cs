using System;
using System.Runtime.Serialization;

namespace Qframework.Common.Exceptions
{
	[Serializable]
	public class NotAuthorizedException : Exception
	{
		public NotAuthorizedException()
		{
		}

		public NotAuthorizedException(string message) : base(message)
		{
		}

		public NotAuthorizedException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Lets a serializer rebuild the exception with its message and inner exception after it
		/// crosses a serialization boundary.
		/// </summary>
		protected NotAuthorizedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
