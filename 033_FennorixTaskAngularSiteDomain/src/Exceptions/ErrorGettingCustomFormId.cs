/*
 * Derives directly from Exception rather than QformException, so handlers that catch only
 * QformException do not catch it.
 */
namespace Fennorix.Task.Angular.Site.Domain.Exceptions;

public class ErrorGettingCustomFormId :Exception
{
    public ErrorGettingCustomFormId(string message) : base(message) { }

    public ErrorGettingCustomFormId(string message, Exception innerException) : base(message, innerException) { }

    public ErrorGettingCustomFormId() { }
}
