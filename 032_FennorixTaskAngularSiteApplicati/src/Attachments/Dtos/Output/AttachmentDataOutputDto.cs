namespace Fennorix.Task.Angular.Site.ApplicationContracts.Attachments.Dtos.Output;

/// <summary>
/// Represents the output data transfer object for attachment data.
/// </summary>
public class AttachmentDataOutputDto : AttachmentDataBaseDto
{

}
