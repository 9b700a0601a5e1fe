/*
 * One response option as a key and value pair. Its flag for a required comment is false by default
 * in the constructor.
 */
namespace Fennorix.Task.Angular.Site.Domain.Tasks;
public class TaskResponse
{
    public string Key { get; set; }
    public string Value { get; set; }
    public bool CommentRequired { get; set; }

    public TaskResponse()
    {
    }

    public TaskResponse(string key, string value, bool commentRequired = false)
    {
        Key = key;
        Value = value;
        CommentRequired = commentRequired;
    }
}
