namespace Fennorix.Form.ApplicationContracts.Steps;

/// <summary>
/// The scope a step gives one role. Scope may be null.
/// </summary>
public class ScopeRoleItemDto
{
    public Guid RoleId { get; set; }
    public string? Scope { get; set; }
}
