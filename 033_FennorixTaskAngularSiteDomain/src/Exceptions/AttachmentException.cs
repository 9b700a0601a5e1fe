/*
 * A QformException subtype for attachment errors, so handlers that catch QformException also catch
 * it. It has all three standard constructors.
 */
namespace Fennorix.Task.Angular.Site.Domain.Exceptions;

public class AttachmentException : QformException
{
    public AttachmentException(string message) : base(message) { }

    public AttachmentException(string message, Exception innerException) : base(message, innerException) { }

    public AttachmentException() { }
}
