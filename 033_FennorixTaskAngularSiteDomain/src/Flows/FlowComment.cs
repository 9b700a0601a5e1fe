/*
 * One comment entry with its text, user name, response, step name, date and an int Action. The
 * four strings are required.
 */
namespace Fennorix.Task.Angular.Site.Domain.Flows;

public class FlowComment
{
    public required string Comment { get; set; }
    public required string UserName { get; set; }
    public required string Response { get; set; }
    public required string FlowStepName { get; set; }
    public DateTime Date { get; set; }
    public int Action { get; set; }
}
