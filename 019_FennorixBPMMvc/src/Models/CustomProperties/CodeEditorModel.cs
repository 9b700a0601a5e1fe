using System.Collections.Generic;
using System.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A source-code property drawn by QTextCode: the languages and editor themes offered, the
    /// hidden property that posts the chosen language, and whether the code compiles and runs.
    /// </summary>
    public class CodeEditorModel : SimpleInteractionItemModel
    {
        public List<SelectListItem> LanguagesList { get; set; } = new List<SelectListItem>();

        public string LanguageEditorText { get; set; }

        public List<SelectListItem> ThemesList { get; set; } = new List<SelectListItem>();

        public PropertyModel LanguagePropertyModel { get; set; }

        public bool RunsCode { get; set; }

        public bool AllowRunningCode { get; set; }
    }
}
