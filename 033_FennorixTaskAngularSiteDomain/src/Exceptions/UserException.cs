/*
 * A QformException subtype for user errors, with message, inner-exception and parameterless
 * constructors.
 */
namespace Fennorix.Task.Angular.Site.Domain.Exceptions;

public class UserException : QformException
{
    public UserException(string message) : base(message) { }

    public UserException(string message, Exception innerException) : base(message, innerException) { }

    public UserException() { }
}
