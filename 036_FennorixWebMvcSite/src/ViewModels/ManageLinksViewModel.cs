using System.Collections.Generic;
using Fennorix.Web.Mvc.Models;

namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// The links page: the site's menu (or the user's own links) and its titles.
    /// </summary>
    public class ManageLinksViewModel
    {
        public List<PackageLinkModel> Links { get; set; }
        public string Title { get; set; }
        public string DisplayTitle { get; set; }
        public string DisplayTitleDescription { get; set; }
        public bool ManageMyLinks { get; set; }
    }
}
