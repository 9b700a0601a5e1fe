using Fennorix.Task.Angular.Site.ApplicationContracts.Attachments.Dtos.Input;
using Fennorix.Task.Angular.Site.ApplicationContracts.Roles.InputDtos;

namespace Fennorix.Task.Angular.Site.ApplicationContracts.Flows.InputDtos;

/// <summary>
/// Represents the input data transfer object for starting a flow.
/// </summary>
public class StartFlowInputDto
{
    /// <summary>
    /// Gets or sets the ID of the flow version.
    /// </summary>
    public Guid VersionId { get; set; }
    /// <summary>
    /// Gets or sets the ID of the flow template.
    /// </summary>
    public Guid TemplateId { get; set; }
    /// <summary>
    /// Flow name
    /// </summary>
    public required string FlowName { get; set; }
    /// <summary>
    /// Flow description
    /// </summary>
    public required string FlowDescription { get; set; }
    /// <summary>
    /// Gets or sets the list of key-value pairs representing the data identifiers and their corresponding values.
    /// </summary>
    public required List<KeyValuePair<Guid, string>> DataIdsWithValues { get; set; }
    /// <summary>
    /// Gets or sets a list of attachments
    /// </summary>
    public required List<AttachmentDataInputDto> Attachments { get; set; }
    /// <summary>
    /// Gets or sets the comment for the flow.
    /// </summary>
    public required string Comment { get; set; }
    /// <summary>
    /// List of roles to be used
    /// </summary>
    public List<FlowRoleInputDto> Roles { get; set; } = [];
}
