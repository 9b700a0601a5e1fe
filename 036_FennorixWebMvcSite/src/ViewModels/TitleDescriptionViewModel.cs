namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A page's title and the line that describes it.
    /// </summary>
    public class TitleDescriptionViewModel
    {
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
