namespace Fennorix.Task.Angular.Site.ApplicationContracts.Session.OutputDtos;

/// <summary>
/// Session output dto with the current user info
/// </summary>
public class CurrentUserOutputDto
{
    /// <summary>
    /// Current user identificator
    /// </summary>
    public Guid UserId { get; set; }
    /// <summary>
    /// Current username
    /// </summary>
    public required string UserName { get; set; }
    /// <summary>
    /// Current user timezone
    /// </summary>
    public required string TimeZone { get; set; }
    /// <summary>
    /// Tools authorized and the route to link them
    /// </summary>
    public Dictionary<FennorixWebTool, string> AuthorizedTools { get; set; } = [];
}
