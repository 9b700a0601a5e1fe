/*
 * Builds an admin panel for a data source whose connection settings come either from an
 * application parameter or from a definition inside the data source configuration. The constructor
 * sets the panel flags and wraps the connection properties and validations as the model object. It
 * then registers the integration and connection groups and adds one radio-button property. Each of
 * its two options carries a subcomponent: a parameter combo box or a configure button. A non-empty
 * parameter id selects the first option.
 */
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.DataSource.Design;
using Resources = Fennorix.BPM.Mvc.Site.Properties.Resources;
using System;
using Qframework.Web.Mvc;
using System.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Qframework.Common;
using Fennorix.BPM.Mvc.Models.ComponentIntegration.Parameters;
using Qframework.Web.Mvc.Models.CustomProperties;
using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class DataSourceWithConnectionPropertiesPanel : DataSourcePropertiesPanel
    {
        /// <summary>
        /// The combo box, the button and the radio property all use this group name, so they render
        /// in the same group.
        /// </summary>
        protected const string ConnectionPropertiesGroupName = "ConnectionProperties";

        public DataSourceWithConnectionPropertiesPanel(ConnectionPropertiesBaseModel connectionProperties, Guid parameterId, DataSourceValidations dataSourceValidations = null, PanelType panelType = PanelType.Accordion)
        {
            PanelType = panelType;
            AllowSave = true;
            AllowCollapse = true;

            // Validations defaults to null, so the model can carry a data source without
            // validations.
            ModelObject = new { DataSource = connectionProperties, Validations = dataSourceValidations };

            AddHeaderGroupName();

            AddGroup(Resources.IntegrationGroupName, 5, string.Empty, true, true, true, true);
            // The description is read from a virtual property here, so a derived override runs
            // before the derived constructor body has run.
            AddGroup(ConnectionPropertiesGroupName, 0, ConnectionPropertiesGroupDescription, true, true, true, true);

            // The combo box value is the parameter id as a string, or an empty string when the id
            // is Guid.Empty.
            var restoreDefaultsBtn = PropertiesHelper.CreateDynamicComboBoxProperty(ParameterNames.ApplicationParametermodelPropertyName, string.Empty,
                ConnectionPropertiesGroupName, ModuleName + Names.ApplicationParameterIdProperty, 0, scope: ItemScope.Admin, value: parameterId != Guid.Empty ? parameterId.ToString() : string.Empty);

            var customTableButtons = new List<CommandButtonItem>
            {
                new CommandButtonItem {Class = "btn-configure-parameter", Text = string.Empty, Title = Resources.Configure, Id = ButtonNames.Configure}
            };
            var configureParameterButton = PropertiesHelper.CreateButtonProperty(ButtonNames.Configure, string.Empty, ConnectionPropertiesGroupName,
                customTableButtons, 0, scope: ItemScope.Admin, javaScriptModuleName: ModuleNames.DatasourceButtonsModuleName);

            // Guid.Empty means no parameter was chosen, so the custom-definition option starts
            // selected.
            var isParameterSelected = parameterId != Guid.Empty;
            var integrationProperty = BPMPropertiesHelper.CreateComplexRadioButtonProperty(PropertyNames.ConnectionPropertiesSelectionType, string.Empty, ConnectionPropertiesGroupName, 0, itemScope: ItemScope.Admin);
            integrationProperty.ListOptions = new List<SelectListItem>
            {
                new SelectListItem
                {
                    Selected = isParameterSelected,
                    Text = Resources.UseApplicationParameter,
                    Value = Names.ConnectionPropertiesUseParameter
                },

                new SelectListItem
                {
                    Selected = !isParameterSelected,
                    Text = Resources.DefineInDataSourceConfig,
                    Value = Names.ConnectionPropertiesCustomDefinition
                }
            };
            // The dictionary keys equal the option values, so each option finds its own
            // subcomponent.
            integrationProperty.Subcomponents = new Dictionary<string, PropertyModel>
            {
                {Names.ConnectionPropertiesUseParameter, restoreDefaultsBtn },
                {Names.ConnectionPropertiesCustomDefinition, configureParameterButton }
            };

            // The value mirrors the Selected flags set above.
            integrationProperty.Value = isParameterSelected ? Names.ConnectionPropertiesUseParameter : Names.ConnectionPropertiesCustomDefinition;

            // Only the radio property is added to Properties; the combo box and button are reached
            // through its Subcomponents.
            Properties.Add(integrationProperty);
        }

        public override string HeaderPropertyName
        {
            // Returns the literal text "ConnectionPropertiesGroupName", not the constant's value
            // "ConnectionProperties".
            get { return "ConnectionPropertiesGroupName"; }
        }

        protected virtual string ConnectionPropertiesGroupDescription { get; set; }
    }
}
