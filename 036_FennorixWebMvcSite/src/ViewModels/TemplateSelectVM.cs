using System.Collections.Generic;
using Fennorix.Web.Mvc.Models;

namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// The templates the user can start.
    /// </summary>
    public class TemplateSelectVM
    {
        public List<TemplateInfoModel> Templates { get; set; }
    }
}
