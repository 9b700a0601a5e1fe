using Fennorix.Task.Angular.Site.ApplicationContracts.Session.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Shared;

namespace Fennorix.Task.Angular.Site.ApplicationContracts.Session;

/// <summary>
/// Application Service for session
/// </summary>
public interface ISessionAppService
{
    /// <summary>
    /// Gets the information of current user.
    /// </summary>
    /// <returns>Current user info.</returns>
    Task<EntityActionResultDto<CurrentUserOutputDto>> GetCurrentUser();
}
