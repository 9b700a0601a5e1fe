/*
 * A QformException subtype with the three usual constructors. The message and inner-exception
 * overloads pass their arguments unchanged to the base.
 */
namespace Fennorix.Task.Angular.Site.Domain.Exceptions;

public class FlowRenderInfoException : QformException
{
    public FlowRenderInfoException(string message) : base(message)
    {
    }

    public FlowRenderInfoException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public FlowRenderInfoException() { }
}
