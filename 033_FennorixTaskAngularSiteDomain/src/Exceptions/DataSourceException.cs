/*
 * A QformException subtype with message, message-with-inner-exception and parameterless
 * constructors, each forwarding straight to the base.
 */
namespace Fennorix.Task.Angular.Site.Domain.Exceptions;

public class DataSourceException : QformException
{
    public DataSourceException(string message) : base(message)
    {
    }

    public DataSourceException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public DataSourceException() { }
}
