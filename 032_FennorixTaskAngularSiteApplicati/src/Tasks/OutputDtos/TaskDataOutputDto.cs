using Fennorix.Task.Angular.Site.Domain.Data;

namespace Fennorix.Task.Angular.Site.ApplicationContracts.Tasks.OutputDtos;

/// <summary>
/// Represents the output data transfer object for task data.
/// </summary>
public class TaskDataOutputDto
{
    /// <summary>
    /// Gets or sets the data value.
    /// </summary>
    public required List<FlowData> Data { get; set; }
}
