namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A link of a page's link list or of the user's favourites.
    /// </summary>
    public class LinkItem
    {
        public System.Guid Id { get; set; }
        public string Url { get; set; }
        public string Description { get; set; }
        public string Target { get; set; }
    }
}
