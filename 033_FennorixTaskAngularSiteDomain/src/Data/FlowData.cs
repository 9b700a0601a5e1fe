using Fennorix.Task.Angular.Site.Domain.DataDomain;

namespace Fennorix.Task.Angular.Site.Domain.Data;

/// <summary>
/// A flow data item as the back end sends it with a render info: its value is the raw JSON value.
/// </summary>
public class FlowData
{
    public Guid Id { get; set; }
    public required FlowDataDomain Domain { get; set; }
    public required string Name { get; set; }
    public object? Value { get; set; }
    public ItemScope Scope { get; set; }
}
