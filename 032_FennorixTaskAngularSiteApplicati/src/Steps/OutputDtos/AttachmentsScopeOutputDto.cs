namespace Fennorix.Task.Angular.Site.ApplicationContracts.Steps.OutputDtos;

/// <summary>
/// Represents the output data transfer object for the attachments scope of a step.
/// </summary>
public class AttachmentsScopeOutputDto
{
    /// <summary>
    /// Gets or sets the maximum size of an attachment in bytes.
    /// </summary>
    public int MaxAttachmentSize { get; set; }
}
