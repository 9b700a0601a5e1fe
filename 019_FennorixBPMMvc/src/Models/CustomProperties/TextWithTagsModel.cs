using System.Collections.Generic;
using System.Web.Mvc;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A text property whose value may hold tags, drawn by QTextWithTags; a multivalued one keeps
    /// one value per instance.
    /// </summary>
    public class TextWithTagsModel : PropertyModel
    {
        public bool IsMultivalued { get; set; }

        public List<SelectListItem> Values { get; set; } = new List<SelectListItem>();
    }
}
