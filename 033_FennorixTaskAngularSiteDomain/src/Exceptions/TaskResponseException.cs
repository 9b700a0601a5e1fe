/*
 * A QformException subtype for task-response errors, with the same three constructors as its base,
 * all forwarding unchanged.
 */
namespace Fennorix.Task.Angular.Site.Domain.Exceptions;

public class TaskResponseException : QformException
{
    public TaskResponseException(string message) : base(message) { }

    public TaskResponseException(string message, Exception innerException) : base(message, innerException) { }

    public TaskResponseException() { }
}
