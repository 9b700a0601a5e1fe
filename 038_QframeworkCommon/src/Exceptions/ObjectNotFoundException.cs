using System;
using System.Runtime.Serialization;

namespace Qframework.Common.Exceptions
{
	[Serializable]
	public class ObjectNotFoundException : Exception
	{
		public ObjectNotFoundException()
		{
		}

		public ObjectNotFoundException(string message) : base(message)
		{
		}

		public ObjectNotFoundException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// The object of that kind with that id was not found.
		/// </summary>
		public ObjectNotFoundException(string objectType, Guid id) : base(objectType + " " + id)
		{
		}

		protected ObjectNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
