namespace Fennorix.BPM.Mvc.Site.Controllers
{
    public partial class TemplatesController
    {
        /// <summary>
        /// A const copied from PartialViews.Panel when this is compiled.
        /// </summary>
        private const string PANEL_VIEW_PATH = PartialViews.Panel;
    }
}
