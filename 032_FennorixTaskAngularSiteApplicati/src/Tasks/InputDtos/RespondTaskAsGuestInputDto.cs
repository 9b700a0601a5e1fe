namespace Fennorix.Task.Angular.Site.ApplicationContracts.Tasks.InputDtos;

/// <summary>
/// Represents the input data transfer object for responding to a task as a guest.
/// </summary>
public class RespondTaskAsGuestInputDto : RespondTaskInputDto
{
    /// <summary>
    /// Gets or sets the email of the guest.
    /// </summary>
    public required string Email { get; set; }

    /// <summary>
    /// Gets or sets the token in case of guest access.
    /// </summary>
    public required string Token { get; set; }
}
