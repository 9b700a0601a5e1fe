using System.Collections.Generic;
using System.Web.Mvc;

namespace Fennorix.SAM.Mvc.Models
{
    /// <summary>
    /// A list parameter's choices, as its configuration holds them, and whether the editor previews
    /// the chosen one.
    /// </summary>
    public class ListItemsWithPreview
    {
        public List<SelectListItem> Items { get; set; } = new List<SelectListItem>();
        public bool HasPreview { get; set; }
    }
}
