namespace Fennorix.Task.Angular.Site.Domain.Session;

public interface ICurrentUserRepository
{
    /// <summary>
    /// May return null, so callers must handle a session that has no user.
    /// </summary>
    System.Threading.Tasks.Task<CurrentUser?> GetCurrentUser();
}
