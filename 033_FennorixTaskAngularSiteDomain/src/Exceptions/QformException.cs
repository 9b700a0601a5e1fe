/*
 * Base class that most exception types in this code derive from. Its three constructors forward
 * unchanged to Exception.
 */
namespace Fennorix.Task.Angular.Site.Domain.Exceptions;
public class QformException : Exception
{
    public QformException(string message) : base(message) { }

    public QformException(string message, Exception innerException) : base(message, innerException) { }

    public QformException() { }
}
