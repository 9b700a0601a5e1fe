namespace Fennorix.Task.Angular.Site.Domain.Attachments.Models;

/// <summary>
/// A file uploaded before its flow or task exists, as the back end's temporary attachment takes it.
/// </summary>
public class TempAttachmentMessage : AttachmentMessageBase
{
    public TempAttachmentMessage(Guid? attachId, long? size, string? name, byte[]? content) : base(attachId, size, name, content)
    {
    }

    public Guid TemplateId { get; set; }
    public Guid FlowId { get; set; }
    public Guid FlowStepId { get; set; }
    public Guid FlowStepToId { get; set; }
}
