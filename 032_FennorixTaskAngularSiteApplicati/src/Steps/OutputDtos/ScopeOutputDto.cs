namespace Fennorix.Task.Angular.Site.ApplicationContracts.Steps.OutputDtos;

/// <summary>
/// Represents the output data transfer object for the scope of a task.
/// </summary>
public class ScopeOutputDto
{
    /// <summary>
    /// Gets or sets the comment scope of the task.
    /// </summary>
    public required CommentScopeOutputDto CommentScope { get; set; }
    /// <summary>
    /// Gets or sets the attachments scope of the task.
    /// </summary>
    public required AttachmentsScopeOutputDto AttachmentsScope { get; set; }
}
