namespace Fennorix.Task.Angular.Site.ApplicationContracts.Tasks.OutputDtos;

/// <summary>
/// Represents the configuration of responses.
/// </summary>
public class ResponsesConfigurationOutputDto
{
    /// <summary>
    /// Gets or sets the list of responses.
    /// </summary>
    public List<TaskResponseOutputDto> Responses { get; set; } = [];

    /// <summary>
    /// Gets or sets the key used to identify the responses.
    /// </summary>
    public string ResponseKey { get; set; } = string.Empty;
}
