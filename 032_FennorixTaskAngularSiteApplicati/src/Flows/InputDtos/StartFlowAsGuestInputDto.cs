namespace Fennorix.Task.Angular.Site.ApplicationContracts.Flows.InputDtos;

/// <summary>
/// Data Transfer Object for starting a flow as a guest.
/// </summary>
public class StartFlowAsGuestInputDto : StartFlowInputDto
{
    /// <summary>
    /// Captcha validation token.
    /// </summary>
    public required string CaptchaToken { get; set; }
}
