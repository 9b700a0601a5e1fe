using System.Collections.Generic;
using System.Web.Mvc;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Qframework.Common;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc
{
    public static partial class BPMPropertiesHelper
    {
        /// <summary>
        /// A code editor holding <paramref name="value"/>, offering the given languages; the chosen one
        /// posts back through <paramref name="languageProperty"/>.
        /// </summary>
        public static CodeEditorModel CreateTextCodeProperty(string name, string label, string groupName, int tabOrder, PropertyModel languageProperty, string languageEditorText,
            ProgrammingLanguages languages, ItemScope scope, bool allowRunningCode, string value, List<SelectListItem> themes, bool runsCode = false)
        {
            var model = new CodeEditorModel
            {
                Name = name,
                Label = label,
                GroupName = groupName,
                TabOrder = tabOrder,
                Scope = scope,
                Value = value,
                ControlType = ControlType.TextArea,
                RenderLabel = !string.IsNullOrEmpty(label),
                LanguagePropertyModel = languageProperty,
                LanguageEditorText = languageEditorText,
                AllowRunningCode = allowRunningCode,
                RunsCode = runsCode,
                ThemesList = themes ?? new List<SelectListItem>()
            };
            // The languages are listed in the enum's value order, and only those flagged in
            // languages are listed. The first one added is the only one marked Selected.
            foreach (ProgrammingLanguages language in System.Enum.GetValues(typeof(ProgrammingLanguages)))
            {
                if (languages.HasFlag(language))
                    model.LanguagesList.Add(new SelectListItem { Value = language.ToString(), Text = language.ToString(), Selected = model.LanguagesList.Count == 0 });
            }
            return model;
        }
    }
}
