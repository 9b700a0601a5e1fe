namespace Fennorix.BPM.Mvc.Site
{
    /// <summary>
    /// The views of the version's flow form and handled events panels: the site's panel view.
    /// </summary>
    public static partial class Views
    {
        public static class Templates
        {
            public const string TemplateFlowFormPanel = "~/Views/Shared/_Panel.cshtml";
            public const string TemplateFlowEventHandlersPanel = "~/Views/Shared/_Panel.cshtml";
        }
    }
}
