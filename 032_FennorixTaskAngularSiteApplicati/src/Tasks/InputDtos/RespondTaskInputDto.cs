using Fennorix.Task.Angular.Site.ApplicationContracts.Attachments.Dtos.Input;
using Fennorix.Task.Angular.Site.ApplicationContracts.Roles.InputDtos;

namespace Fennorix.Task.Angular.Site.ApplicationContracts.Tasks.InputDtos;

/// <summary>
/// Represents the input parameters for responding to a task.
/// </summary>
[Serializable]
public class RespondTaskInputDto
{
    /// <summary>
    /// Gets or sets the ID of the flow.
    /// </summary>
    public Guid FlowId { get; set; }

    /// <summary>
    /// Gets or sets the ID of the task.
    /// </summary>
    public Guid TaskId { get; set; }

    /// <summary>
    /// Gets or sets the ID of the assignee of the task, this the id of the specific delegation of the task.
    /// </summary>
    public Guid TaskToId { get; set; }

    /// <summary>
    /// Gets or sets the value of the key for the response.
    /// </summary>
    public required string ResponseKey { get; set; }

    /// <summary>
    /// Gets or sets the list of key-value pairs representing the data identifiers and their corresponding values.
    /// </summary>
    public required List<KeyValuePair<Guid, string>> DataIdsWithValues { get; set; }

    /// <summary>
    /// Gets or sets a list of attachments.
    /// </summary>
    public required List<AttachmentDataInputDto> Attachments { get; set; }

    /// <summary>
    /// Gets or sets a comment.
    /// </summary>
    public required string Comment { get; set; }

    /// <summary>
    /// List of roles to be used
    /// </summary>
    public List<FlowRoleInputDto> Roles { get; set; } = [];
}
