namespace Fennorix.Task.Angular.Site.Domain.Session;

public interface ISessionManager
{
    /// <summary>
    /// Null when there is no current user, passed through from the repository.
    /// </summary>
    System.Threading.Tasks.Task<CurrentUser?> GetCurrentUser();
}
