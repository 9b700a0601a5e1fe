using System;
using System.Runtime.Serialization;

namespace Fennorix.Common.Security;

[Serializable]
public class InvalidTokenException : Exception
{
    /// <summary>
    /// Thrown bare, so it carries no message or inner exception.
    /// </summary>
    public InvalidTokenException()
    {
    }

    /// <summary>
    /// Deserialization constructor. Keep it so that serialized instances can be read back.
    /// </summary>
    protected InvalidTokenException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
