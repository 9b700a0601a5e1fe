/*
 * A QformException subtype with message and message-plus-inner constructors only. It has no
 * parameterless constructor.
 */
namespace Fennorix.Task.Angular.Site.Domain.Exceptions;

public class DataNotFoundException : QformException
{
    public DataNotFoundException(string message) : base(message)
    {
    }

    public DataNotFoundException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
