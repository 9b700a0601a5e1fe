namespace Fennorix.Task.Angular.Site.ApplicationContracts.Tasks.InputDtos;

/// <summary>
/// Represents the input parameters for retrieving flow task information.
/// </summary>
[Serializable]
public class FlowTaskToInputDto
{
    /// <summary>
    /// Gets or sets the ID of the flow.
    /// </summary>
    public Guid FlowId { get; set; }
    /// <summary>
    /// Gets or sets the ID of the task.
    /// </summary>
    public Guid TaskId { get; set; }
    /// <summary>
    /// Gets or sets the ID of the assignee of the task, this the id of the specific delegation of the task.
    /// </summary>
    public Guid TaskToId { get; set; }
}
