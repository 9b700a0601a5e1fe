/*
 * Builds the editing panel for a template parameter from its model. Build sets the module, header
 * and save flag and binds the model's property object. It then adds the standard header, id,
 * description and container properties and a hidden item-type property. Last, it adds a
 * general-group container that holds a parameter-type combo box and a configure button, both in
 * its own advanced group. A running index gives each property its position in the order it is
 * added. GetParameterTypesList supplies the combo's options.
 */
namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    using Fennorix.BPM.Mvc.Actions;
    using Fennorix.BPM.Mvc.Models.CustomProperties;
    using Fennorix.BPM.Mvc.Models.SolutionTree;
    using Fennorix.BPM.Mvc.Site.Properties;
    using Fennorix.Common;
    using Qframework.Common;
    using Constants = Fennorix.Common.Constants;
    using Qframework.Web.Mvc;
    using Qframework.Web.Mvc.Models;
    using Qframework.Web.Mvc.Models.CustomProperties;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;

    public partial class TemplateParameterPanel : BPMPanel
    {
        /// <summary>
        /// All setup happens in Build, so the panel is complete as soon as the constructor returns.
        /// </summary>
        public TemplateParameterPanel(TemplateParameterModel model, bool isReadOnly)
        {
            Build(model, isReadOnly);
        }

        private void Build(TemplateParameterModel model, bool isReadOnly)
        {
            this.ModuleName = Constants.TEMPLATE_PARAMETER_CORE;
            this.HeaderPropertyName = Constants.NAME_PROPERTY;
            this.HeaderIconClass = Constants.TEMPLATE_PARAMETER_ICON_CLASS;

            // Read-only panels still show every property but cannot be saved.
            this.AllowSave = !isReadOnly;
            // The panel binds to the nested TemplateParameterProperties object, while the
            // individual values below are read from the outer model.
            this.ModelObject = model.TemplateParameterProperties;

            this.AddHeaderGroupName();
            this.AddGeneralGroupName(Resources.General);

            // Each index++ hands out the next position: id 0, description 1, container 2, hidden
            // type 3, combo 4, button 5, container 6. The header property takes no position.
            int index = 0;

            this.AddHeaderProperty(model.Name);
            this.AddIdProperty(model.Id, index++);
            this.AddDescriptionProperty(model.Description, index++);
            this.AddContainerProperty(model.ContainerId, index++);

            // Carries the model's ItemType as text in a hidden general-group property, with an
            // empty label.
            this.Properties.Add(
                BPMPropertiesHelper.CreateProperty(
                    Constants.TEMPLATE_PARAMETER_TYPE_CORE, 
                    string.Empty, 
                    Constants.PROPERTIES_GENERAL_GROUP, 
                    index++, 
                    ItemScope.Hidden, 
                    model.ItemType.ToString(), 
                    string.Empty));

            List<SelectListItem> parameterTypes = GetParameterTypesList();

            // The selected value is model.ParameterType.ToString(), which matches one option only
            // because GetParameterTypesList also builds each Value with the enum's ToString.
            PropertyModel cbbParameterType = PropertiesHelper.CreateComboBoxProperty(
                Constants.PARAMETER_TYPE_CORE, 
                string.Empty, 
                Constants.ADVANCED_GROUP, 
                parameterTypes, 
                index++, 
                ItemScope.Edit, 
                false, 
                model.ParameterType.ToString(), 
                string.Empty, 
                string.Empty);

            // The combo carries its own configuration path, which the plain combo factory call
            // does not take.
            cbbParameterType.ConfigurationPath = Constants.TEMPLATE_PARAMETER_CONFIGURATION_CORE;

            System.Collections.Generic.List<CommandButtonItem> commandButtonItems =
            new List<CommandButtonItem>
            {
                new CommandButtonItem
                {
                    Class = Constants.BUTTON_ACCENT_CORE,
                    Text = string.Empty,
                    Title = Resources.Configure,
                    Id = Constants.ID_CORE
                }
            };

            // The button reuses Constants.ID_CORE both as its own id and as the id of its single
            // command item.
            PropertyModel buttonConfiguration =
            PropertiesHelper.CreateButtonProperty(
                  id: Constants.ID_CORE,
                  value: string.Empty,
                  group: Constants.ADVANCED_GROUP,
                  items: commandButtonItems,
                  position: index++,
                  scope: ItemScope.Edit,
                  iconClassWithText: Constants.BUTTON_ICON_CLASS_WITH_TEXT_CORE,
                  iconClassWithoutText: Constants.BUTTON_ICON_CLASS_WITHOUT_TEXT_CORE);

            // The container gets a single group, the advanced group at order 0, so the combo and
            // the button, which are both created in that group, render together inside it.
            Dictionary<string, FormGroupModel> configurationGroups =
            new Dictionary<string, FormGroupModel>
            {
                { Constants.ADVANCED_GROUP, new FormGroupModel(0,  Constants.ADVANCED_GROUP, string.Empty) }
            };

            // The container sits in the general group under the "Parameter type:" label and owns
            // the combo and button as subcomponents instead of their being added to Properties
            // directly.
            BPMPropertiesContainerModel propertiesContainerParameterConfiguration =
            BPMPropertiesHelper.CreatePropertiesContainerProperty(
                Constants.PARAMETERCONFIGURATION_CORE,
                $"{Resources.ParameterType}:",
                Constants.PROPERTIES_GENERAL_GROUP,
                index++,
                ItemScope.Edit);

            propertiesContainerParameterConfiguration.Subcomponents =
                new List<PropertyModel>
                {
                            cbbParameterType,
                            buttonConfiguration
                };
            propertiesContainerParameterConfiguration.Groups = configurationGroups;

            this.Properties.Add(
                propertiesContainerParameterConfiguration);
        }

        /// <summary>
        /// Builds seven options, each with an enum name as Value and a localized name as Text. Six
        /// texts come from the shared resource set and the integration text from the site's own
        /// resources.
        /// </summary>
        private static List<SelectListItem> GetParameterTypesList()
        {
            List<SelectListItem> parameterTypes =
            new List<SelectListItem>();

            parameterTypes.Add(new SelectListItem
            {
                Value = TemplateParameterType.Text.ToString(),
                Text = Fennorix.Common.Properties.Resources.Text
            });

            parameterTypes.Add(new SelectListItem
            {
                Value = TemplateParameterType.Password.ToString(),
                Text = Fennorix.Common.Properties.Resources.Password
            });

            parameterTypes.Add(new SelectListItem
            {
                Value = TemplateParameterType.DataBaseConnection.ToString(),
                Text = Fennorix.Common.Properties.Resources.DataBaseConnection
            });

            parameterTypes.Add(new SelectListItem
            {
                Value = TemplateParameterType.SharePointConnection.ToString(),
                Text = Fennorix.Common.Properties.Resources.SharePointConnection
            });

            parameterTypes.Add(new SelectListItem
            {
                Value = TemplateParameterType.WebServiceConnection.ToString(),
                Text = Fennorix.Common.Properties.Resources.WebServiceConnection
            });

            parameterTypes.Add(new System.Web.Mvc.SelectListItem
            {
                Value = Fennorix.Common.TemplateParameterType.SharePointOnlineConnection.ToString(),
                Text = Fennorix.Common.Properties.Resources.SharePointOnlineConnection
            });

            parameterTypes.Add(new System.Web.Mvc.SelectListItem
            {
                Value = Fennorix.Common.TemplateParameterType.Integration.ToString(),
                Text = Fennorix.BPM.Mvc.Site.Properties.Resources.IntegrationConnection
            });

            // Sorting by Text with the default culture-aware comparer means the displayed order
            // follows the current language, not the enum order.
            return parameterTypes.OrderBy(e => e.Text).ToList();
        }
    }
}
