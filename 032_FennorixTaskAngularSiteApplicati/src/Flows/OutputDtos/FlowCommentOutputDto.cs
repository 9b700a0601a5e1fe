namespace Fennorix.Task.Angular.Site.ApplicationContracts.Flows.OutputDtos;

/// <summary>
/// Represents the output data transfer object for a flow comment.
/// </summary>
public class FlowCommentOutputDto
{
    /// <summary>
    /// Gets or sets the comment made by the user.
    /// </summary>
    public required string Comment { get; set; }

    /// <summary>
    /// Gets or sets the name of the user who made the comment.
    /// </summary>
    public required string UserName { get; set; }

    /// <summary>
    /// Gets or sets the response to the comment.
    /// </summary>
    public required string Response { get; set; }

    /// <summary>
    /// Gets or sets the name of the flow step associated with the comment.
    /// </summary>
    public required string FlowStepName { get; set; }

    /// <summary>
    /// Gets or sets the date and time when the comment was made.
    /// </summary>
    public DateTime Date { get; set; }

    /// <summary>
    /// Gets or sets the value of action response.
    /// </summary>
    public int Action { get; set; }
}
