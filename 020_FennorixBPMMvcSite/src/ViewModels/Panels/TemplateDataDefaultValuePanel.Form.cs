namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public partial class TemplateDataDefaultValuePanel
    {
        /// <summary>
        /// Private, so the panel can be built only from inside the class.
        /// </summary>
        private TemplateDataDefaultValuePanel()
        {
        }
    }
}
