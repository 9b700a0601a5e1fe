using System.Collections.Generic;
using System.Web.Mvc;
using Fennorix.BPM.Mvc.Site.Properties;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// A new integration operation: its name, description and the component it calls.
    /// </summary>
    public partial class TemplateIntegrationOperationPanel : BPMPanel
    {
        /// <summary>
        /// The panel is fully built here. No repository data is needed.
        /// </summary>
        public TemplateIntegrationOperationPanel(TemplateIntegrationOperationViewModel model)
        {
            Build(model);
        }

        private void Build(TemplateIntegrationOperationViewModel model)
        {
            PanelType = PanelType.PropertiesWithSave;
            AllowSave = true;
            HeaderPropertyName = "TemplateIntegrationOperation";

            AddHeaderGroupName();
            AddGeneralGroupName(string.Empty, false);

            // The description takes position 0 and the component combo takes 1, because the index
            // is post-incremented. The header property takes no position.
            var index = 0;
            AddHeaderProperty(model.OperationName, ItemScope.Required, false);
            AddDescriptionProperty(model.Description, index++);
            // A null component list gives an empty combo instead of throwing.
            var components = (model.IntegrationComponentList ?? new List<IntegrationComponentDescriptorViewModel>())
                .ConvertAll(c => new SelectListItem { Value = c.Id.ToString(), Text = c.DisplayName });
            AddProperty(PropertiesHelper.CreateComboBoxProperty("IntegrationComponent", Resources.IntegrationGroupName, Constants.GENERAL_GROUP_NAMES, components, index, ItemScope.Required));
        }

        public override string ModuleName { get { return "TemplateIntegrationOperationPanel"; } }

        public override string HeaderIconClass { get { return "fa-puzzle-piece"; } }
    }
}
