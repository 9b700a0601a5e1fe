namespace Fennorix.Form.ApplicationContracts.Steps;

/// <summary>
/// A step's scopes. Both lists start empty, and CommentLog may be null.
/// </summary>
public class StepDataDto
{
    public Guid StepId { get; set; }
    public List<ScopeDataItemDto> Data { get; set; } = [];
    public List<ScopeRoleItemDto> Roles { get; set; } = [];
    public CommentLogScopeDto? CommentLog { get; set; }
}
