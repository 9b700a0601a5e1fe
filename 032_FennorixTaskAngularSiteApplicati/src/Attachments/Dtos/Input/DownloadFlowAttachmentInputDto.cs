namespace Fennorix.Task.Angular.Site.ApplicationContracts.Attachments.Dtos.Input;

/// <summary>
/// Represents the input data transfer object for downloading a flow attachment.
/// </summary>
public class DownloadFlowAttachmentInputDto
{
    /// <summary>
    /// Gets or sets the ID of the flow.
    /// </summary>
    public Guid FlowId { get; set; }

    /// <summary>
    /// Gets or sets the ID of the step.
    /// </summary>
    public Guid FlowStepId { get; set; }

    /// <summary>
    /// Gets or sets the ID of the step where the attachment is downloaded.
    /// </summary>
    public Guid FlowStepToId { get; set; }
    /// <summary>
    /// Gets or sets the ID of the attachment.
    /// </summary>
    public Guid AttachId { get; set; }

    /// <summary>
    /// Gets or sets the version of the attachment.
    /// </summary>
    public int Version { get; set; }
}
