/*
 * A QformException subtype whose only constructor requires a message.
 */
namespace Fennorix.Task.Angular.Site.Domain.Exceptions;

public class NoActiveSessionException : QformException
{
    public NoActiveSessionException(string message) : base(message)
    {
    }
}
