using System.Collections.Generic;
using System.Web.Mvc;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A code editor property: the code is its value; the languages offered, the editor themes and
    /// the hidden property that posts the chosen language back.
    /// </summary>
    public class CodeEditorModel : BPMPropertyModel
    {
        public List<SelectListItem> LanguagesList { get; set; } = new List<SelectListItem>();

        public List<SelectListItem> ThemesList { get; set; } = new List<SelectListItem>();

        public string LanguageEditorText { get; set; }

        public PropertyModel LanguagePropertyModel { get; set; }

        public bool AllowRunningCode { get; set; }

        public bool RunsCode { get; set; }
    }
}
