/*
 * Describes an attachment to add, putting AttachVersion and RefDataId on top of the base. It calls
 * the two-argument base constructor, so Content and Size start null.
 */
namespace Fennorix.Task.Angular.Site.Domain.Attachments.Models;
public class NewAttachmentMessage : AttachmentMessageBase
{
    public int? AttachVersion { get; set; }
    public Guid? RefDataId { get; set; }

    public NewAttachmentMessage(string name, Guid? attachId, int? attachVersion, Guid? refDataId) : base(attachId, name)
    {
        AttachVersion = attachVersion;
        RefDataId = refDataId;
    }
}
