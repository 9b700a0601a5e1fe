using Fennorix.Task.Angular.Site.ApplicationContracts.DataDomain.OutputDtos;

namespace Fennorix.Task.Angular.Site.ApplicationContracts.Tasks.OutputDtos;

/// <summary>
/// Represents the output data transfer object for flow data.
/// </summary>
public class FlowDataOutputDto
{
    /// <summary>
    /// Gets or sets the unique identifier of the data object.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Gets or sets the domain of the data object.
    /// </summary>
    public required DomainOutputDto Domain { get; set; }

    /// <summary>
    /// Gets or sets the name of the data object.
    /// </summary>
    public required string Name { get; set; }

    /// <summary>
    /// Gets or sets the value of the data object.
    /// </summary>
    public required object Value { get; set; }

    /// <summary>
    /// Gets or sets the item scope
    /// </summary>
    public ItemScope Scope { get; set; }
}
