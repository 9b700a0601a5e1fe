/*
 * Builds the property panel for a template event handler from a TemplateEventHandlerModel, placing
 * fixed header and general fields first and then the handler-specific ones in the
 * HandlerInformation group. The constructor creates the handler type, order, integration toggle,
 * integration component picker and parameter mappings. It then reads the handler's stored XML to
 * choose between two modes. When the XML sets UseIntegration, the component and its mappings are
 * filled in. Otherwise the embedded custom code and its language are loaded into a code editor.
 * SetIntegrationParameterMappings turns stored mappings into view models, and SetReadOnlyMode can
 * later cap every property's scope.
 */
using Newtonsoft.Json;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.BPM.Mvc.Site.ViewModels.Panels;
using Fennorix.Common;
using Fennorix.Shared.Mvc.Site.Services;
using Fennorix.Steps.Configuration;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Mvc;
using System.Xml;
using ViewResources = Fennorix.BPM.Mvc.Site.Properties.Resources;

namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    public class TemplateEventHandlerPanel : BPMPanel
    {
        /// <summary>
        /// isReadOnly only turns saving off here; property scopes stay as built, and it is
        /// SetReadOnlyMode that lowers them.
        /// </summary>
        public TemplateEventHandlerPanel(TemplateEventHandlerModel model, bool isReadOnly)
        {
            ModuleName = "StateMachineEditor";

            AddHeaderGroupName();
            AddGeneralGroupName(ViewResources.General, true);
            // Every property from the handler type onward names this group by the same string, so
            // renaming it means changing each of them.
            Groups.Add("HandlerInformation", new FormGroupModel(1, "HandlerInformation", ViewResources.HandlerInformation, false, true, true, true));

            HeaderIconClass = "bpm-handler";
            HeaderPropertyName = "Name";
            AllowSave = !isReadOnly;

            const int order = 1000;
            // i gives each created property its position and grows by one per property, so
            // inserting a property shifts all later positions; the header property takes none.
            int i = 0;

            AddHeaderProperty(model.Name, ItemScope.Design, false);
            AddIdProperty(model.Id, i++);
            AddContainerProperty(model.ContainerId, i++);
            AddDescriptionProperty(model.Description, i++);

            //HandlerType
            List<SelectListItem> handlerTypesList = new List<SelectListItem>();
            // The values are the enum names, which lets model.HandlerType.ToString() select the
            // matching entry.
            handlerTypesList.Add(new SelectListItem() { Value = HandlerType.Synchronous.ToString(), Text = Fennorix.Common.Properties.Resources.SynchronicHandler });
            handlerTypesList.Add(new SelectListItem() { Value = HandlerType.Asynchronous.ToString(), Text = Fennorix.Common.Properties.Resources.AsynchronicHandler });
            Properties.Add(PropertiesHelper.CreateComboBoxProperty("HandlerType", ViewResources.HandlerType + ":", "HandlerInformation", handlerTypesList, i++, ItemScope.Design, false, model.HandlerType.ToString(), string.Empty, string.Empty));

            //Order
            Properties.Add(BPMPropertiesHelper.CreateNumericProperty("Order", ViewResources.Order + ":", "HandlerInformation", i++, ItemScope.Runtime, 0, 0, order, model.Order, string.Empty, true));

            //UseIntegration
            PropertyModel integrationExecFlag = PropertiesHelper.CreateCheckBoxProperty("UseIntegration", ViewResources.UseIntegration, "HandlerInformation", i++, ItemScope.Runtime);

            //Integration component
            string customCodeProperty = string.Empty;
            // This default descriptor name reaches the custom code properties unless the stored
            // XML supplies a language.
            string selectedIntegrationComponentDescriptorName = "LookupIntegrationComponents";
            DynamicComboBoxModel integrationModel = PropertiesHelper.CreateDynamicComboBoxProperty("IntegrationComponent", ViewResources.Integration + ":", "HandlerInformation", "AdaptersFactory", i++, (IDictionary<string, object>)null, ItemScope.Runtime, string.Empty, false, string.Empty);

            //ParameterMappings
            ParameterMappingsModel parameterMappings = BPMPropertiesHelper.CreateIntegrationParameterMappings("ParameterMappings", ViewResources.ParameterMappings + ":", "HandlerInformation", Guid.Empty, integrationModel, i++, ItemScope.Runtime);
            // The picker starts with a single None entry valued with the empty Guid, matching the
            // Guid.Empty the mappings model was created with, so nothing is selected until the XML
            // names a component.
            integrationModel.ListOptions = new List<SelectListItem>()
            {
                new SelectListItem()
                {
                    Value = Guid.Empty.ToString(),
                    Text = ViewResources.None
                }
            };

            integrationExecFlag.ConfigurationPath = "UseIntegration";
            integrationModel.ConfigurationPath = "IntegrationComponent";
            parameterMappings.ConfigurationPath = "ParameterMappings";

            //CustomCode
            if (model.HandlerInfo != null && model.HandlerInfo.OuterXml != string.Empty)
            {
                // MoveToContent skips any declaration or whitespace, leaving the reader on the
                // root element whose attributes are read next.
                XmlReader reader = XmlReader.Create(new StringReader(model.HandlerInfo.OuterXml));
                reader.MoveToContent();
                // A root with no attributes, or one whose UseIntegration does not parse as true,
                // is treated as custom code.
                var useIntegration = reader.HasAttributes && GlobalizationHelper.ParseBoolean(reader.GetAttribute("UseIntegration"));
                // Lowercased so the checkbox holds "true" or "false", the same form as the default
                // used when there is no XML.
                integrationExecFlag.Value = useIntegration.ToString().ToLower();
                if (useIntegration)
                {
                    Guid integrationComponentId;
                    List<IntegrationParameterMapping> mappings;
                    // The reader, still positioned on the root element, is handed on so the model
                    // can read the component id and mapping list from it.
                    model.GetIntegrationInfoFromXml(reader, out integrationComponentId, out mappings);
                    integrationModel.Value = integrationComponentId.ToString();
                    integrationModel.SelectedItemKey = integrationComponentId.ToString();
                    SetIntegrationParameterMappings(parameterMappings, integrationComponentId, mappings);
                }
                else
                {
                    // Read moves one node past the root, so the custom code element is expected to
                    // come directly after it.
                    reader.Read();
                    string language = reader.GetAttribute("custommodel");
                    if (!string.IsNullOrEmpty(language))
                        Enum.Parse(typeof(ScriptingLanguage), language);
                    // ReadElementString returns the element's text content, which becomes the code
                    // shown in the editor.
                    customCodeProperty = reader.ReadElementString();
                    // If the custommodel attribute is missing, the descriptor name becomes null
                    // instead of keeping its default.
                    selectedIntegrationComponentDescriptorName = language;
                }
            }
            else
            {
                // With no stored XML, integration is off, the code stays empty and the default
                // descriptor name is kept.
                integrationExecFlag.Value = "false";
            }

            // This hidden property carries the descriptor name and is passed into the code editor
            // property built next, which refers to it.
            BPMPropertyModel customCode = BPMPropertiesHelper.CreateProperty("CustomCode", "", "HandlerInformation", i++, ItemScope.Hidden, selectedIntegrationComponentDescriptorName, string.Empty);

            //CUSTOM SOURCE CODE EDITOR
            bool showGeneratedSourceCode = InstallationManager.Instance.GetInstallationType() == InstallationType.Configuration;
            PropertyModel customSourceCodeProperty = BPMPropertiesHelper.CreateTextCodeProperty("CustomCode", string.Empty, "HandlerInformation", i++, customCode, selectedIntegrationComponentDescriptorName, ProgrammingLanguages.CSharp, ItemScope.Runtime, true, customCodeProperty, null, showGeneratedSourceCode);
            customSourceCodeProperty.ConfigurationPath = ConfigurationUri.AS_PROPERTY.ToDescriptionString();
            customCode.ConfigurationPath = ConfigurationString.EventHandlerGroup.ToDescriptionString();

            // Properties are added in this order after creation, because the customCode and
            // parameter objects had to exist before the XML branch filled them.
            Properties.Add(integrationExecFlag);
            Properties.Add(customSourceCodeProperty);
            Properties.Add(customCode);
            Properties.Add(integrationModel);
            Properties.Add(parameterMappings);
        }

        /// <summary>
        /// Rebuilds the mapping list, giving each entry a ColumnIndex equal to how many earlier
        /// mappings share its parameter name; names A, B, A yield 0, 0, 1.
        /// </summary>
        private static void SetIntegrationParameterMappings(ParameterMappingsModel mappingsInfo, Guid selectedItemId, List<IntegrationParameterMapping> mappings)
        {
            Dictionary<string, int> mappingNames = new Dictionary<string, int>();
            mappingsInfo.ParameterMappings = new List<IntegrationParameterMappingModel>();

            foreach (IntegrationParameterMapping current in mappings)
            {
                int currentIndex = 0;
                // When the name is new, TryGetValue leaves currentIndex at 0 and the count starts
                // at 1; a repeat reads the old count before incrementing it.
                if (mappingNames.TryGetValue(current.ParameterName, out currentIndex))
                {
                    mappingNames[current.ParameterName]++;
                }
                else
                {
                    mappingNames.Add(current.ParameterName, 1);
                }
                mappingsInfo.ParameterMappings.Add(new IntegrationParameterMappingModel()
                {
                    AppDataId = current.DataId,
                    ParameterName = current.ParameterName,
                    TemplateParameterId = current.TemplateParameterId,
                    ColumnIndex = currentIndex
                });
            }
            // The selected component id is stored alongside so the mappings are tied to that
            // component.
            mappingsInfo.CurrentItemId = selectedItemId;
        }

        public override void SetReadOnlyMode()
        {
            AllowSave = false;
            foreach (PropertyModel property in Properties)
            {
                // Scopes ranked above DesignReadOnly are lowered to it, while those at or below it
                // are left unchanged, which relies on the ItemScope ordering.
                if (property.Scope > ItemScope.DesignReadOnly)
                {
                    property.Scope = ItemScope.DesignReadOnly;
                }
            }
        }
    }
}
