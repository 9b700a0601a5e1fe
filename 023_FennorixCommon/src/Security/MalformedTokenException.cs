using System;
using System.Runtime.Serialization;

namespace Fennorix.Common.Security;

[Serializable]
public class MalformedTokenException : Exception
{
    /// <summary>
    /// Thrown bare, so it carries no message or inner exception.
    /// </summary>
    public MalformedTokenException()
    {
    }

    /// <summary>
    /// Deserialization constructor. Keep it so that serialized instances can be read back.
    /// </summary>
    protected MalformedTokenException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
