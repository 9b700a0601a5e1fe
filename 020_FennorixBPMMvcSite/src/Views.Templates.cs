namespace Fennorix.BPM.Mvc.Site
{
    public static partial class Views
    {
        /// <summary>
        /// The version's start/edit form and handled events panels, which render as any panel.
        /// </summary>
        public static class Templates
        {
            public const string TemplateFlowFormPanel = "~/Views/Shared/_Panel.cshtml";
            public const string TemplateFlowEventHandlersPanel = "~/Views/Shared/_Panel.cshtml";
        }
    }
}
