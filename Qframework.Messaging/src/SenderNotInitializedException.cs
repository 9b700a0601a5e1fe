using System;
using System.Runtime.Serialization;

namespace Qframework.Messaging
{
    /// <summary>
    /// A message was given to a sender that is not logged on.
    /// </summary>
    [Serializable]
    public class SenderNotInitializedException : Exception
    {
        public SenderNotInitializedException()
        {
        }

        protected SenderNotInitializedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
