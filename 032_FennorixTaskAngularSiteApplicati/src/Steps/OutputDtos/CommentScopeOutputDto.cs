namespace Fennorix.Task.Angular.Site.ApplicationContracts.Steps.OutputDtos;

/// <summary>
/// Represents the output data transfer object for the comment scope of a step.
/// </summary>
public class CommentScopeOutputDto
{
    /// <summary>
    /// Gets or sets a value indicating whether comment addition is allowed.
    /// </summary>
    public bool AllowAddition { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the flow comments are viewable.
    /// </summary>
    public bool ViewCommentHistory { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether a new comment is required.
    /// </summary>
    public bool Required { get; set; }
}
