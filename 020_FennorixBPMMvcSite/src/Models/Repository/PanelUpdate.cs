namespace Fennorix.Shared.Mvc.Site.Models.Repository
{
    /// <summary>
    /// How the client shows a panel's answer: as a new panel, or patched into the open one.
    /// </summary>
    public enum PanelUpdate
    {
        NewPanel,
        InPlaceEdit
    }
}
