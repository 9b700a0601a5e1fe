/*
 * Names an attachment and its version, with the flow and flow-step ids it is downloaded under.
 * Unset ids stay Guid.Empty and Version stays 0.
 */
namespace Fennorix.Task.Angular.Site.Domain.Attachments.Models;
public class DownloadFlowAttachmentRequest
{
    public Guid FlowId { get; set; }
    public Guid FlowStepId { get; set; }
    public Guid FlowStepToId { get; set; }
    public Guid AttachId { get; set; }
    public int Version { get; set; }
}
