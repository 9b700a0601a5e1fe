namespace Fennorix.Form.Domain.Steps;

/// <summary>
/// A data item with its scope; Copy remaps DataId and keeps Scope.
/// </summary>
public class ScopeDataItem
{
    public Guid DataId { get; set; }
    public string? Scope { get; set; }
}
