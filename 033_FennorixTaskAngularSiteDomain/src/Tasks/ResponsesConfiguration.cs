/*
 * Response options and a key, which default to an empty list and an empty string.
 */
namespace Fennorix.Task.Angular.Site.Domain.Tasks;

public class ResponsesConfiguration
{
    public List<TaskResponse> Responses { get; set; } = [];
    public string ResponseKey { get; set; } = string.Empty;
}
