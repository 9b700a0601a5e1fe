/*
 * Carries an error message, which stays null until set because the constructor assigns nothing.
 */
namespace Fennorix.Task.Angular.Site.Domain.Exceptions;
public class ExceptionResponse
{
    public string? Message { get; set; }

    public ExceptionResponse()
    {
        
    }
}
