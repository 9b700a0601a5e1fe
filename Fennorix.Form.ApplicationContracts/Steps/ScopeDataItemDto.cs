namespace Fennorix.Form.ApplicationContracts.Steps;

/// <summary>
/// The scope a step gives one data item. Scope may be null.
/// </summary>
public class ScopeDataItemDto
{
    public Guid DataId { get; set; }
    public string? Scope { get; set; }
}
