namespace Fennorix.BPM.Mvc.Site
{
    /// <summary>
    /// The view that gives a panel to the page as JSON.
    /// </summary>
    public static partial class Views
    {
        public static class Shared
        {
            public const string JsonResult = "~/Views/Shared/_JsonResult.cshtml";
        }
    }
}
