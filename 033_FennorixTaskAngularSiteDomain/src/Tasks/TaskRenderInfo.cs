/*
 * Data for rendering one task: flow and step ids, form id, names, scope, read-only flag, data,
 * roles, comments and response options. The collections and ResponsesConfiguration start non-null
 * and empty, while Scope stays null until set.
 */
using Fennorix.Task.Angular.Site.Domain.Data;
using Fennorix.Task.Angular.Site.Domain.Flows;
using Fennorix.Task.Angular.Site.Domain.Roles;
using Fennorix.Task.Angular.Site.Domain.Steps;

namespace Fennorix.Task.Angular.Site.Domain.Tasks;

public class TaskRenderInfo
{
    public Guid FlowId { get; set; }

    public Guid FlowStepId { get; set; }

    public Guid FlowStepToId { get; set; }

    public Guid TemplateStepId { get; set; }
    /// <summary>
    /// TaskId and TaskToId only mirror FlowStepId and FlowStepToId and have no setters.
    /// </summary>
    public Guid TaskId { get { return FlowStepId; } }
    public Guid TaskToId { get { return FlowStepToId; } }

    public Guid? CustomFormId { get; set; }

    public string? TaskName { get; set; }

    public string? Subject { get; set; }

    public Guid VersionId { get; set; }

    public Scope Scope { get; set; }

    public bool IsReadOnly { get; set; }

    public List<FlowData> FlowDatas { get; set; } = [];

    public List<FlowRole> FlowRoles { get; set; } = [];

    public List<FlowComment> Comments { get; set; } = [];

    public ResponsesConfiguration ResponsesConfiguration { get; set; } = new();
}
