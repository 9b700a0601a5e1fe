namespace Fennorix.Task.Angular.Site.ApplicationContracts.Tasks.OutputDtos;

/// <summary>
/// Represents guest information for rendering a task.
/// </summary>
public class GuestTaskRenderInfoOutputDto : TaskRenderInfoOutputDto
{
    /// <summary>
    /// Gets or sets the token value.
    /// </summary>
    public required string Token { get; set; }

    /// <summary>
    /// Gets or sets the email value.
    /// </summary>
    public required string Email { get; set; }
}
