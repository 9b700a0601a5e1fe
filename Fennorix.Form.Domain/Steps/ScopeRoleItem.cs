namespace Fennorix.Form.Domain.Steps;

/// <summary>
/// A role with its scope; Copy remaps RoleId and keeps Scope.
/// </summary>
public class ScopeRoleItem
{
    public Guid RoleId { get; set; }
    public string? Scope { get; set; }
}
