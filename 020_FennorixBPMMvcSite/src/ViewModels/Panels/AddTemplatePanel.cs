/*
 * Adds a template pattern combo and a checkbox for creating a parent package to the package panel.
 * Because ModuleName returns Templates, the base constructor points the parent combo at that
 * module while keeping the Instance default scope. The constructor calls the virtual
 * CreateComboBoxProperty after the base properties already exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Newtonsoft.Json;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.BPM.Mvc.Site.ViewModels.Translation;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class AddTemplatePanel : AddPackagePanel
    {
        /// <summary>
        /// Starts at 3, after the base tab orders 0 and 1. The combo takes 3 and leaves 4, so the
        /// checkbox gets 6.
        /// </summary>
        protected int tabOrder = 3;

        public AddTemplatePanel(Guid containerId, string parentName, string parentDescription,
            List<SimpleTemplatePatternModel> templatePatterns, bool createParentPackageDefaultValue) 
            : base(containerId, parentName, parentDescription)
        {
            var templatePatternsProperty = CreateComboBoxProperty(templatePatterns);
            Properties.Add(templatePatternsProperty);

            Properties.Add(PropertiesHelper.CreateCheckBoxProperty(BPMVisualTranslations.AgentCreateParentPackage,
                Resources.CreateParentPackage, BPMVisualTranslations.General, tabOrder + 2, ItemScope.System,
                createParentPackageDefaultValue,
                String.Empty));
        }

        public override string HeaderIconClass
        {
            get { return BPMVisualTranslations.WandIcon; }
        }

        public override string ModuleName
        {
            get { return BPMVisualTranslations.Templates; }
        }

        public virtual PropertyModel CreateComboBoxProperty(List<SimpleTemplatePatternModel> templatePatterns)
        {
            var dataList = new List<SelectListItem>();
            // Only BPMN patterns become options, each showing its name with its id string as the
            // value. A list without BPMN patterns gives an empty combo.
            foreach (var item in templatePatterns.Where(x => x.IsBpmn))
            {
                dataList.Add(new SelectListItem() {Text = item.Name, Value = item.Id.ToString()});
            }

            // The combo is named TempId, the name AddCustomTemplatePanel looks up. The BoxValues
            // HTML attribute then receives the whole list as JSON, including the patterns left out
            // of the options.
            var templatePatternsProperty = PropertiesHelper.CreateComboBoxProperty(BPMVisualTranslations.TempId, Resources.TemplatePattern + ":",
                BPMVisualTranslations.General,
                dataList, tabOrder++, ItemScope.System, true, null, string.Empty,
                string.Empty);

            ((ICollection<KeyValuePair<string, object>>) templatePatternsProperty.HtmlAttributes).Add(new KeyValuePair<string, object>(BPMVisualTranslations.BoxValues,
                JsonHelper.SerializeObjectWithoutCamel(templatePatterns, DateParseHandling.DateTime).ToString()));

            return templatePatternsProperty;
        }
    }
}
