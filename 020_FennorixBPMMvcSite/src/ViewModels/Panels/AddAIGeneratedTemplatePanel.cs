/*
 * Builds the panel for adding an AI-generated template under a parent package. The AddPackagePanel
 * constructor runs first, and it reads the ModuleName and DefaultContainerItemScope overrides
 * below, so its parent package combo uses the SolutionTree module with System scope. This
 * constructor then adds a hidden TempId holding the given id and a checkbox for creating a parent
 * package. It then writes the given name and description into the panel's Name and Description
 * properties.
 */
using System;
using System.Linq;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.BPM.Mvc.Site.ViewModels.Translation;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class AddAIGeneratedTemplatePanel : AddPackagePanel
    {
        protected int tabOrder = 3;

        public AddAIGeneratedTemplatePanel(Guid id, string name, string description, Guid containerId, string parentName,
            string parentDescription, bool createParentPackageDefaultValue)
            : base(containerId, parentName, parentDescription)
        {
            Properties.Add(PropertiesHelper.CreateHiddenProperty(BPMVisualTranslations.TempId, BPMVisualTranslations.General, 0, id.ToString(),
                string.Empty));
            // Nothing increments tabOrder, so it is still 3 here and the checkbox gets tab order
            // 5.
            Properties.Add(PropertiesHelper.CreateCheckBoxProperty(BPMVisualTranslations.AgentCreateParentPackage, Resources.CreateParentPackage,
                BPMVisualTranslations.General, tabOrder + 2, ItemScope.System, createParentPackageDefaultValue, String.Empty));
            SetTitle(name, description);
        }

        public override string HeaderPropertyName
        {
            get { return BPMVisualTranslations.Name; }
        }

        public override string HeaderIconClass
        {
            get { return BPMVisualTranslations.WandIcon; }
        }

        public override string ModuleName
        {
            get { return BPMVisualTranslations.SolutionTree; }
        }

        public override ItemScope DefaultContainerItemScope
        {
            get { return ItemScope.System; }
        }

        /// <summary>
        /// Finds each property with First, so it throws if Name or Description is missing or is not
        /// a SimpleInteractionItemModel. It must therefore run after those properties have been
        /// added.
        /// </summary>
        private void SetTitle(string name, string description)
        {
            ((SimpleInteractionItemModel) Properties.Where(x => x.Name == BPMVisualTranslations.Name).First()).Value
                = name;
            ((SimpleInteractionItemModel) Properties.Where(x => x.Name == BPMVisualTranslations.Description).First())
                .Value = description;
        }
    }
}
