/*
 * A QformException subtype for errors when starting a flow, offering message, wrapped-exception
 * and parameterless constructors.
 */
namespace Fennorix.Task.Angular.Site.Domain.Exceptions;

public class StartFlowException : QformException
{
    public StartFlowException(string message) : base(message) { }

    public StartFlowException(string message, Exception innerException) : base(message, innerException) { }

    public StartFlowException() { }
}
