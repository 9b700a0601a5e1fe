/*
 * Input for starting a flow: version and template ids, name, description, data id/value pairs,
 * roles, attachments and a comment. The lists and Comment have no initializer, so they are null
 * until set.
 */
using Fennorix.Task.Angular.Site.Domain.Attachments.Models;
using Fennorix.Task.Angular.Site.Domain.Roles;

namespace Fennorix.Task.Angular.Site.Domain.Flows;

public class StartFlowRequest
{
    public Guid VersionId { get; set; }
    public Guid TemplateId { get; set; }
    public string? FlowName { get; set; }
    public string? FlowDescription { get; set; }
    public List<KeyValuePair<Guid, string>> DataIdsWithValues { get; set; }
    public List<FlowRole> Roles { get; set; }
    public List<NewAttachmentMessage> Attachments { get; set; }
    public string Comment { get; set; }
}
