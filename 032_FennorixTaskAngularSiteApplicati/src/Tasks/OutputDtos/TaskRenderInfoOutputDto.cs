using Fennorix.Task.Angular.Site.ApplicationContracts.Flows.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Roles.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Steps.OutputDtos;

namespace Fennorix.Task.Angular.Site.ApplicationContracts.Tasks.OutputDtos;

/// <summary>
/// Represents the information required to render a task.
/// </summary>
public class TaskRenderInfoOutputDto
{
    /// <summary>
    /// Gets or sets the ID of the task.
    /// </summary>
    public Guid TaskId { get; set; }

    /// <summary>
    /// Gets or sets the ID of the assignee of the task, this the id of the specific delegation of the task.
    /// </summary>
    public Guid TaskToId { get; set; }

    /// <summary>
    /// Gets or sets the ID of the flow.
    /// </summary>
    public Guid FlowId { get; set; }

    /// <summary>
    /// Gets or sets the ID of the template step.
    /// </summary>
    public Guid TemplateStepId { get; set; }

    /// <summary>
    /// Gets or sets the name of the task.
    /// </summary>
    public required string TaskName { get; set; }

    /// <summary>
    /// Gets or sets the subject of the task.
    /// </summary>
    public required string Subject { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the task is read-only.
    /// </summary>
    public bool IsReadOnly { get; set; }

    /// <summary>
    /// Gets or sets the configuration of responses.
    /// </summary>
    public required ResponsesConfigurationOutputDto ResponsesConfiguration { get; set; }

    /// <summary>
    /// Gets or sets the custom form for the task.
    /// </summary>
    public required CustomFormOutputDto CustomForm { get; set; }

    /// <summary>
    /// Gets or sets the version ID of the task.
    /// </summary>
    public Guid VersionId { get; set; }

    /// <summary>
    /// Gets or sets the scope of the task.
    /// </summary>
    public required ScopeOutputDto Scope { get; set; }

    /// <summary>
    /// Gets or sets the list of data associated with the task.
    /// </summary>
    public List<FlowDataOutputDto> Data { get; set; } = [];

    /// <summary>
    /// Gets or sets the list of roles associated with the task.
    /// </summary>
    public List<FlowRoleOutputDto> Roles { get; set; } = [];

    /// <summary>
    /// Gets or sets the list of comments associated with the task.
    /// </summary>
    public List<FlowCommentOutputDto> Comments { get; set; } = [];
}
