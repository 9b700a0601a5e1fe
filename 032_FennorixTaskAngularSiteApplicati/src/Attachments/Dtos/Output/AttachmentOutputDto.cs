namespace Fennorix.Task.Angular.Site.ApplicationContracts.Attachments.Dtos.Output;

/// <summary>
/// Represents the output data transfer object for an attachment.
/// </summary>
[Serializable]
public class AttachmentOutputDto
{
    /// <summary>
    /// Gets or sets the identifier of the attachment.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Gets or sets the name of the attachment.
    /// </summary>
    public required string Name { get; set; }

    /// <summary>
    /// Gets or sets the MIME type of the attachment.
    /// </summary>
    public required string MimeType { get; set; }

    /// <summary>
    /// Gets or sets the content of the attachment as a byte array.
    /// </summary>
    public required byte[] Content { get; set; }
}
