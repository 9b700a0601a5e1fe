using System;
using System.Runtime.Serialization;

namespace Qframework.Messaging
{
    /// <summary>
    /// The message can never be delivered (a wrong address): it is not tried again.
    /// </summary>
    [Serializable]
    public class MessageCannotBeDeliveredException : Exception
    {
        public MessageCannotBeDeliveredException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected MessageCannotBeDeliveredException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
