namespace Fennorix.Form.Domain.Steps;

/// <summary>
/// What a form shows at one step of the flow: its data items and roles, and the comment log.
/// </summary>
public class StepData
{
    public Guid StepId { get; set; }
    public List<ScopeDataItem> Data { get; set; } = [];
    public List<ScopeRoleItem> Roles { get; set; } = [];
    public CommentLogScope? CommentLog { get; set; }
}
