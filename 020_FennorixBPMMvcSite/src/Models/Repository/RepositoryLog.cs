namespace Fennorix.Shared.Mvc.Site.Models.Repository
{
    /// <summary>
    /// One entry of a request's repository log: what its source panel does with the answer.
    /// </summary>
    public class RepositoryLog
    {
        public RepositoryLogSource Source { get; } = new RepositoryLogSource();
    }
}
