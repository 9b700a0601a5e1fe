namespace Fennorix.Task.Angular.Site.ApplicationContracts.DataDomain.OutputDtos;

/// <summary>
/// Represents the output data transfer object for the data domain source.
/// </summary>
public class DataDomainSourceDataOutputDto
{
    /// <summary>
    /// Gets or sets the ID of the domain.
    /// </summary>
    public Guid DomainId { get; set; }

    /// <summary>
    /// Gets or sets the options for the domain.
    /// </summary>
    public List<KeyValuePair<string, string>> Options { get; set; } = [];
}
