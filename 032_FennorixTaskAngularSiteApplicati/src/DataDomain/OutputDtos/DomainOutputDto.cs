namespace Fennorix.Task.Angular.Site.ApplicationContracts.DataDomain.OutputDtos;

/// <summary>
/// Represents the output data transfer object for a data domain.
/// </summary>
public class DomainOutputDto
{
    /// <summary>
    /// Gets or sets the unique identifier for the domain.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Gets or sets the maximum length allowed for the domain.
    /// </summary>
    public int MaxLength { get; set; }

    /// <summary>
    /// Gets or sets the control configuration for the domain.
    /// </summary>
    public required ControlConfigurationOutputDto ControlConfiguration { get; set; }
}
