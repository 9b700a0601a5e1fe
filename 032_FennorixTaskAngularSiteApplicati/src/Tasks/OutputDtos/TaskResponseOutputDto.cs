namespace Fennorix.Task.Angular.Site.ApplicationContracts.Tasks.OutputDtos;

/// <summary>
/// Represents the output data transfer object for a task response.
/// </summary>
public class TaskResponseOutputDto
{
    /// <summary>
    /// Gets or sets the key of the task response.
    /// </summary>
    public required string Key { get; set; }

    /// <summary>
    /// Gets or sets the value of the task response.
    /// </summary>
    public required string Value { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether a comment is required for the task response.
    /// </summary>
    public bool CommentRequired { get; set; }
}
