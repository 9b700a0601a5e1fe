/*
 * A QformException subtype that requires a message. One overload also wraps an inner exception,
 * and none is parameterless.
 */
namespace Fennorix.Task.Angular.Site.Domain.Exceptions;

public class InternalConnectionException : QformException
{
    public InternalConnectionException(string message) : base(message) { }

    public InternalConnectionException(string message, Exception innerException) : base(message, innerException) { }
}
