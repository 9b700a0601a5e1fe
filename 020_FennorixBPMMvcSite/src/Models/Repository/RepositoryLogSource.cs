namespace Fennorix.Shared.Mvc.Site.Models.Repository
{
    /// <summary>
    /// Wraps a single PanelUpdate, which is null until it is set.
    /// </summary>
    public class RepositoryLogSource
    {
        public PanelUpdate PanelUpdate { get; set; }
    }
}
