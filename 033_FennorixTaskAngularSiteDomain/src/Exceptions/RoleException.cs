/*
 * A QformException subtype for role errors, with message, inner-exception and parameterless
 * constructors.
 */
namespace Fennorix.Task.Angular.Site.Domain.Exceptions;

public class RoleException : QformException
{
    public RoleException(string message) : base(message) { }

    public RoleException(string message, Exception innerException) : base(message, innerException) { }

    public RoleException() { }
}
