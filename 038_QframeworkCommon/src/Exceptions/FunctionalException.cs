using System;
using System.Runtime.Serialization;

namespace Qframework.Common.Exceptions
{
	/// <summary>
	/// ParseBoolean throws this, among other uses, for text that is not a boolean.
	/// </summary>
	[Serializable]
	public class FunctionalException : Exception
	{
		public FunctionalException()
		{
		}

		public FunctionalException(string message) : base(message)
		{
		}

		public FunctionalException(string message, Exception innerException) : base(message, innerException)
		{
		}

		protected FunctionalException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
