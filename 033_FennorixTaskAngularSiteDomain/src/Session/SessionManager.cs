namespace Fennorix.Task.Angular.Site.Domain.Session;

public class SessionManager(ICurrentUserRepository currentUserRepository) : FennorixTaskAngularSiteDomainServiceBase, ISessionManager
{
    /// <summary>
    /// Returns the repository's task as is, null user included.
    /// </summary>
    public System.Threading.Tasks.Task<CurrentUser?> GetCurrentUser() => currentUserRepository.GetCurrentUser();
}
