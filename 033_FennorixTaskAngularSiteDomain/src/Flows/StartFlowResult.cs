/*
 * Ids of a flow, its template and version, an int FlowCorrelativeId, and a required name and
 * confirmation message.
 */
namespace Fennorix.Task.Angular.Site.Domain.Flows;

public class StartFlowResult
{
    public Guid FlowId { get; set; }
    public Guid TemplateId { get; set; }
    public Guid VersionId { get; set; }
    public int FlowCorrelativeId { get; set; }
    public required string Name { get; set; }
    public required string ConfirmationMessageToUser { get; set; }
}
