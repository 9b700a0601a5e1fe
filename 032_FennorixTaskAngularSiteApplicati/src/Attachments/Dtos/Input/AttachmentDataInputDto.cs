namespace Fennorix.Task.Angular.Site.ApplicationContracts.Attachments.Dtos.Input;

/// <summary>
/// Represents the input data transfer object for attachment data.
/// </summary>
public class AttachmentDataInputDto : AttachmentDataBaseDto
{
    /// <summary>
    /// Gets or sets the reference data ID associated with the attachment.
    /// </summary>
    public Guid? RefDataId { get; set; }
}
