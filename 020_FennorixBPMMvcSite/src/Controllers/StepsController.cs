/*
 * Serves the step editor of a process designer. It builds a configuration model for an existing or
 * new step, renders it as a partial view, and saves a step's basic fields into a version's working
 * copy. Each step's configuration model type comes from a step class record, looked up by class id
 * or by BPMN step type and event definition, and is created by reflection from its type and
 * assembly names. GetConnectionDictionary gives ids and display names to the steps in the incoming
 * and outgoing connections, and its map of temporary ids reaches the view as
 * "connectionIdsDictionary". Other actions build property panels (scope instances, timed actions,
 * formula builder, service task mappings) and return built-in integrations as JSON.
 */
using Newtonsoft.Json;
using Fennorix.BPM.Mvc.Models;
using Fennorix.BPM.Mvc.Models.BuiltInContent;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Models.StepsConfig;
using Fennorix.BPM.Mvc.Site.Handlers;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.BPM.Mvc.Site.ViewModels;
using Fennorix.BPM.Mvc.Site.ViewModels.Panels;
using Fennorix.BPM.Mvc.Site.ViewModels.Panels.Template.Steps;
using Fennorix.BPM.Mvc.ViewModels.Templates.Steps;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    public class StepsController
        : BPMController
    {
        #region Controller actions

        /// <summary>
        /// Gets events editor panel for start event step type
        /// </summary>
        [HttpGet, JsonErrorHandler(false)]
        public ActionResult Index()
        {
            // The model is rendered with only its constructor defaults; nothing is loaded into it.
            return View("StepConfiguration", new StartEventConfigModel());
        }

        /// <summary>
        /// Returns the step configuration request view containing all the necessary data for rendering step configuration view
        /// </summary>

        [HttpPost, ValidateInput(false)]
        public async Task<ActionResult> StepConfiguration()
        {
            // The chain below tries three lookups in order, and each is used only when the
            // previous one gave null: by the stored class id (only when StepType is null), then by
            // StepType with EventDefinitionType, then by the class that GraphXmlHelper maps that
            // pair to.
            var templateStepModel = ControllersHelper.Deserialize<StepConfigurationViewModel>(
                this, "templateStepModel", TypeNameHandling.None);

            // A stored step listed without its BPMN element type is known by its class.
            var stepTypes = (templateStepModel.StepType == null ? BackendActions.GetStepClass(templateStepModel.TemplateStep.TemplateStepClassId) : null) ??
                BackendActions.GetStepClass(templateStepModel.StepType, templateStepModel.EventDefinitionType) ??
                BackendActions.GetStepClass(Bpmn.Utils.GraphXmlHelper.GetTemplateStepClass(templateStepModel.StepType, templateStepModel.EventDefinitionType));

            // The type is named as "TypeName,AssemblyName"; if Type.GetType finds nothing it
            // returns null and CreateInstance throws, and a type that is not a StepConfigBaseModel
            // leaves model null.
            var model = Activator.CreateInstance(Type.GetType(stepTypes.StepConfigTypeName + "," + stepTypes.StepConfigAssemblyName)) as StepConfigBaseModel;

            // GetConnectionDictionary rewrites ids and names on the connection objects themselves,
            // which are the same objects passed to LoadConfiguration below, so the configuration
            // sees the resolved values.
            var connectionIdsDic = GetConnectionDictionary(templateStepModel.IncomingConnections.Concat(templateStepModel.OutgoingConnections).ToList(), templateStepModel.TemplateStep.TemplateId, templateStepModel.TemplateStep.VersionId);
            // The stored configuration is only loaded when the resolved class matches the stored
            // class; otherwise the resolved class starts from its defaults.
            if (stepTypes.TemplateStepClassId == templateStepModel.TemplateStep.TemplateStepClassId)
            {
                model.LoadConfiguration(templateStepModel.TemplateStep, templateStepModel.IncomingConnections, templateStepModel.OutgoingConnections);
                model.TemplateStepClassId.Value = templateStepModel.TemplateStep.TemplateStepClassId.ToString();
            }
            else
            {
                model.LoadDefaultConfiguration(
                templateStepModel.TemplateStep.TemplateId, templateStepModel.VersionId,
                templateStepModel.IncomingConnections, templateStepModel.OutgoingConnections);

                // The resolved class id replaces the stored one, while the step id below is kept
                // from the stored step.
                model.TemplateStepClassId.Value = stepTypes.TemplateStepClassId.ToString();
                model.TemplateStepId.Value = templateStepModel.TemplateStep.Id.ToString();
            }

            // The checkout query is only awaited when the request does not already mark the step
            // read-only.
            var isReadonlyPackage = templateStepModel.IsReadOnly || !(await PackageActions.IsPackageCheckedOutByUser(templateStepModel.VersionId));
            if (isReadonlyPackage)
            {
                model.SetReadOnlyMode();
            }

            // These fields are set after loading, so they override whatever the load put there;
            // booleans and ids are stored as strings.
            model.Name.Value = templateStepModel.TemplateStep.Name;
            model.Description.Value = templateStepModel.TemplateStep.Description;
            model.HelpText.Value = templateStepModel.TemplateStep.HelpText;

            model.SendsNotifications.Value = templateStepModel.TemplateStep.SendsNotifications.ToString();
            model.TaskManagerId.Value = templateStepModel.TemplateStep.TaskManagerId.ToString();
            model.AlternativeAddresseeId.Value = templateStepModel.TemplateStep.AlternativeAddresseeId.ToString();
            model.RequiresSignature.Value = templateStepModel.TemplateStep.RequiresSignature.ToString();

            model.EventHandlerMappings.ListOptions = new List<SelectListItem>();

            // Each existing mapping becomes an option whose value is the handler id and whose text
            // is the event type.
            foreach(var item in templateStepModel.TemplateStep.EventHandlerMappings)
            { 
                model.EventHandlerMappings.ListOptions.Add(new SelectListItem() { Value = item.EventHandlerId.ToString(), Text = item.EventType.ToString() });
            }

            model.EventHandlerMappings.AvailableEvents = new List<string>();

            // Offers every StepEventType name, in the order Enum.GetNames returns them.
            foreach (string t in Enum.GetNames(typeof(StepEventType)))
            {
                model.EventHandlerMappings.AvailableEvents.Add(t.ToString());
            }

            model.EventHandlerMappings.CurrentPackageId = templateStepModel.TemplateStep.VersionId;

            ViewData["connectionIdsDictionary"] = connectionIdsDic;

            return PartialView("StepConfiguration", model);
        }

        /// <summary>
        /// Stores the name, description and notifications of a step's configuration panel in the
        /// working copy of its version, which the version's check-in stores.
        /// </summary>
        [HttpPost, JsonErrorHandler(false)]
        [PackageOperationAuthorize(PackageOperation.Update, "versionId")]
        public async Task<ContentResult> SaveStepConfiguration(Guid templateId, Guid versionId, Guid templateStepId, string name, string description, bool sendsNotifications)
        {
            // Single throws when the step id is absent or appears more than once in the working
            // copy.
            var version = await PackageActions.GetTemplateVersionTemp(templateId, versionId);
            var step = version.Steps.Single(s => s.Id == templateStepId);
            step.Name = name;
            step.Description = description;
            step.SendsNotifications = sendsNotifications;
            // The whole version is written back, not only the changed step.
            await PackageActions.UpdateTemplateVersionTemp(version);
            return Content(ControllersHelper.SerializeOkJson(this), JsonContentType);
        }

        /// <summary>
        /// Returns the step model
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> NewStepConfiguration(NewStepConfigurationViewModel newStepModel)
        {
            // Same lookup order as StepConfiguration, but without the lookup by stored class id.
            var stepTypes = BackendActions.GetStepClass(newStepModel.StepType, newStepModel.EventDefinitionType) ??
                BackendActions.GetStepClass(Bpmn.Utils.GraphXmlHelper.GetTemplateStepClass(newStepModel.StepType, newStepModel.EventDefinitionType));

            var model = Activator.CreateInstance(Type.GetType(stepTypes.StepConfigTypeName + "," + stepTypes.StepConfigAssemblyName)) as StepConfigBaseModel;

            // A client-supplied NewId is kept so the step keeps the id it already has on the
            // client; otherwise a fresh Guid is used.
            model.TemplateStepId.Value = !string.IsNullOrEmpty(newStepModel.NewId) ? newStepModel.NewId : Guid.NewGuid().ToString();

            // Runs before LoadDefaultConfiguration so the defaults see the filled-in connection
            // ids and names.
            var connectionIdsDic = GetConnectionDictionary(newStepModel.IncomingConnections.Concat(newStepModel.OutgoingConnections).ToList(), newStepModel.TemplateId, newStepModel.TemplateVersionId);

            model.LoadDefaultConfiguration(
                newStepModel.TemplateId, newStepModel.TemplateVersionId,
                newStepModel.IncomingConnections, newStepModel.OutgoingConnections);

            // When no name is given, the default name set by LoadDefaultConfiguration stays.
            if (newStepModel.Name != null)
            {
                model.Name.Value = newStepModel.Name;
            }

            model.TemplateStepClassId.Value = stepTypes.TemplateStepClassId.ToString();

            // Unlike StepConfiguration, read-only mode here depends only on whether the user has
            // the package checked out.
            if (!await PackageActions.IsPackageCheckedOutByUser(newStepModel.TemplateVersionId))
                model.SetReadOnlyMode();

            var response = PartialView("StepConfiguration", model);
            // The map goes into the returned view's ViewData under the same key that
            // StepConfiguration uses.
            response.ViewData.Add("connectionIdsDictionary", connectionIdsDic);
            return response;
        }

        /// <summary>
        /// Returns step model as a json result
        /// </summary>
        [HttpGet, JsonErrorHandler(false)]
        public ContentResult GetNewStepModel(Guid templateStepId, Guid templateStepClassId, Guid templateVersionId, Guid templateId)
        {
            var stepTypes = BackendActions.GetStepClass(templateStepClassId);

            var stepConfig= Activator.CreateInstance(Type.GetType(stepTypes.StepConfigTypeName + "," + stepTypes.StepConfigAssemblyName));

            //get designs
            var index = stepTypes.DesignTypeName.IndexOf(stepTypes.AssemblyName);
            // Removes the first occurrence of AssemblyName from DesignTypeName: with AssemblyName
            // "A.B" and DesignTypeName "A.B.Designs.Foo" the remainder is ".Designs.Foo". IndexOf
            // gives -1 when the name is absent, and Remove then throws.
            var assemblyName = stepTypes.DesignTypeName.Remove(index, stepTypes.AssemblyName.Length);
            var namespacePrefix = string.Empty;
            var designAssemblyName = string.Empty;
            // Two configuration assemblies map to a namespace prefix and a plug-in assembly; for
            // any other assembly both stay empty.
            if (stepTypes.AssemblyName == "Fennorix.Steps.Configuration.BPM2018")
            {
                namespacePrefix = "Fennorix.Steps.BPM2018";
                designAssemblyName = "Fennorix.Steps.BPM2018.PlugIn";
            }
            else if (stepTypes.AssemblyName == "Fennorix.SubProcess.Configuration")
            {
                namespacePrefix = "Fennorix.SubProcess";
                designAssemblyName = "Fennorix.SubProcess.PlugIn";
            }
            // The design configuration's defaults, serialized to XML, become the new step's
            // ConfigurationXml.
            var designStepConfig = Activator.CreateInstance(Type.GetType(namespacePrefix + assemblyName + "," + designAssemblyName)) as StepConfigBase;
            
            var templateStepModel = new TemplateStepModel(templateId,templateVersionId,templateStepId,templateStepClassId)
            {
                ConfigurationXml = SerializationUtility.ObjectToXml(designStepConfig)
            };
            return Content(ControllersHelper.SerializeOkJson(this, templateStepModel), JsonContentType);
        }

        /// <summary>
        /// Gives each connection a Guid id and a display name in place. It returns a map from each
        /// client id that was not a usable Guid to the Guid that now replaces it.
        /// </summary>
        private Dictionary<string, string> GetConnectionDictionary(List<TemplateStepConnectionModel> steps, Guid templateId, Guid versionId)
        {
            var temporaryStepGuid = new Dictionary<string, string>();
            for (var i = 0; i < steps.Count; i++)
            {
                // TryParse leaves newId as Guid.Empty when the id is not a Guid.
                var isParsed = Guid.TryParse(steps[i].TemplateStepId, out var newId);

                var isNameEmpty = string.IsNullOrWhiteSpace(steps[i].TemplateStepName);
                // A connection whose id is already a Guid and that has a name is left untouched.
                if (isParsed && !isNameEmpty)
                {
                    continue;
                }

                // Non-Guid ids and the empty Guid both get a generated Guid here.
                if (newId == Guid.Empty)
                {
                    newId = Guid.NewGuid();
                    // Repeated client ids reuse the first generated Guid, so a step seen in both
                    // incoming and outgoing connections gets one id: two connections with id
                    // "tmp1" both receive the same Guid G. A null id makes ContainsKey throw.
                    if (!temporaryStepGuid.ContainsKey(steps[i].TemplateStepId))
                    {
                        temporaryStepGuid.Add(steps[i].TemplateStepId, newId.ToString());
                    }
                    else
                    {
                        newId = Guid.Parse(temporaryStepGuid[steps[i].TemplateStepId]);
                    }
                }
                // Valid Guids with an empty name are rewritten here unchanged.
                steps[i].TemplateStepId = newId.ToString();

                // Named connections are finished here; unnamed ones take the default name of their
                // step class below.
                if (!isNameEmpty)
                {
                    continue;
                }

                // The class lookup and instantiation repeat NewStepConfiguration's steps for the
                // connected step, using empty connection lists.
                try
                {
                    var stepTypes = BackendActions.GetStepClass(steps[i].StepType, steps[i].EventDefinitionType) ??
                        BackendActions.GetStepClass(Bpmn.Utils.GraphXmlHelper.GetTemplateStepClass(steps[i].StepType, steps[i].EventDefinitionType));

                    var stepConfig = Activator.CreateInstance(Type.GetType(
                       stepTypes.StepConfigTypeName + "," + stepTypes.StepConfigAssemblyName)) as StepConfigBaseModel;

                    stepConfig.LoadDefaultConfiguration(templateId, versionId, new List<TemplateStepConnectionModel>(), new List<TemplateStepConnectionModel>());

                    steps[i].TemplateStepName = stepConfig.Name.Value;
                }
                catch
                {
                    // Any failure while resolving or loading the default name falls back to the
                    // generic new-step text.
                    steps[i].TemplateStepName = Resources.NewStep;
                }
            }
            // Only ids that were replaced appear in the map; connections whose ids were already
            // valid Guids are absent.
            return temporaryStepGuid;
        }

        /// <summary>
        /// Gets process instance properties panel
        /// </summary>
        [HttpPost, JsonErrorHandler(false), ValidateInput(false)]
        public ActionResult TemplateScopeInstanceProperties(
            List<ItemScopeModel> scopesList,
            bool isReadOnly,
            PanelType panelType)
        {
            var itemScopeListModel = new ItemScopeListModel(scopesList);
            // The panel type is passed through so the view knows which panel is shown.
            var itemScopeListPanel = new ScopeInstancesPanel(itemScopeListModel) { PanelType = panelType };
            if (isReadOnly) { itemScopeListPanel.SetReadOnlyMode(); }
            return PartialView("PropertiesPanel", itemScopeListPanel);
        }

        [HttpPost, JsonErrorHandler(false), ValidateInput(false)]
        public ActionResult TaskTimedActions(Guid templateVersionId, PanelType panelType)
        {
            // A missing "model" value yields null, and the panel then starts a new notification
            // action with a fresh id, no time info and no addressees.
            var data = ControllersHelper.Deserialize<TimedActionInfoModel>(
                this, "model", TypeNameHandling.None);

            var viewModel =
                (data == null)
                ? new TimedActionPanel(Guid.NewGuid(), ActionType.Notification, templateVersionId, null, new List<Guid>(), panelType)
                : new TimedActionPanel(
                    data.Id, data.ActionClass, templateVersionId, data.TimeInfo, data.Addressees, panelType);
            return PartialView("PropertiesPanel", viewModel);
        }

        /// <summary>
        /// Gets Formula Builder Panel
        /// </summary>
        [HttpPost, JsonErrorHandler(false)]
        public ActionResult OperationFormula()
        {
            // With TypeNameHandling.Auto, $type entries in the JSON choose the concrete types, and
            // date strings are parsed as DateTime.
            var model = ControllersHelper.Deserialize<FormulaOperationModel>(
                this, "model", TypeNameHandling.Auto, DateParseHandling.DateTime);
            // Without a posted model, an empty formula builder is returned.
            var propPanel = model != null
                ? new FormulaBuilderPanel(model)
                : new FormulaBuilderPanel();
            return PartialView("PropertiesPanel", propPanel);
        }

        /// <summary>
        /// Gets Connector Model And Connection Parameter And Parameter Mappings View
        /// </summary>
        [HttpPost, JsonErrorHandler(false)]
        public async Task<ActionResult> GetServiceTaskConnectionParameterAndParameterMappingsStepsView(IntegrationParameterMappingsModel mappingsModel, bool isReadonly)
        {
            var model = new ConnectionParameterAndParameterMappingsStepsViewModel();
            string documentationLink = null;
            // Only built-in integrations get a connection parameter selector and documentation
            // link; for others the mappings come from the posted parameters and the link stays
            // null.
            if (mappingsModel.IsBuiltIn)
            {
                var versionData = await BuiltInIntegrationActions.GetDefaultBuiltInIntegrationVersion(mappingsModel.IntegrationId);
                // The posted parameters are replaced with those of the integration's default
                // version, so the mappings below are built against the server's parameter list.
                mappingsModel.Parameters = versionData.Parameters;
                model.VersionId = versionData.Id;
                var connectionParameterType = await BuiltInIntegrationActions.GetConnectionParameterTypeAsync(versionData.ConnectionParameterTypeId);
                model.ConnectionParameterTypeId = connectionParameterType.Id;
                model.ConnectionParameterProperty = GetConnectionParameterSelector(connectionParameterType, isReadonly);
                documentationLink = versionData.DocumentationLink;
            }

            //get PL and MAPPINGS properties
            model.ParameterMappingsProperty = GetParameterMappingsSelector(mappingsModel, isReadonly, documentationLink);
            // The view model's version and connection parameter fields keep their defaults when
            // the integration is not built in.
            return PartialView("ConnectionParameterAndParameterMappingsSteps", model);
        }

        /// <summary>
        /// Get all built in integrations by group id
        /// </summary>
        [HttpGet, JsonErrorHandler(false)]
        public async Task<ActionResult> GetBuiltInIntegrations(Guid groupId)
        {
            var result = await BuiltInIntegrationActions.GetBuiltInIntegrationsAsync(groupId);
            // The integrations are returned as an OK JSON result.
            return ControllersHelper.OkJsonResult(this, result);
        }

        #endregion Controller actions

        #region Private helpers

        /// <summary>
        /// Wraps ServiceTaskConfigModel's selector and locks it when the panel is read-only.
        /// </summary>
        private DynamicInputGroupPropertyModel GetConnectionParameterSelector(ConnectionParameterTypeModel connectionParameterType, bool readOnly)
        {
            var connectionParametersProperty = ServiceTaskConfigModel.GetConnectionParameterSelector(connectionParameterType);
            if (readOnly)
            {
                connectionParametersProperty.SetReadOnly();
            }
            return connectionParametersProperty;
        }

        private DynamicInputGroupPropertyModel<ParameterMappingsViewModel> GetParameterMappingsSelector(IntegrationParameterMappingsModel mappings, bool readOnly, string documentationLink)
        {
            // Starts one property per parameter, each with an empty mapping list.
            var integrationParameters = mappings.Parameters.Select(x =>
            new IntegrationParameterPropertyModel()
            {
                RefType = x.RefType,
                Name = x.Name,
                TypeName = x.TypeName,
                Mappings = new List<MappingModel>()
            }).ToList();

            // Each mapping attaches to the first parameter whose name equals its Target exactly,
            // with case counting; a mapping with no matching parameter is dropped.
            foreach (var item in mappings.Mappings)
                integrationParameters.Find(x => x.Name.Equals(item.Target, StringComparison.Ordinal))?.Mappings.Add(item);

            // The same parameter list feeds both the view model and the selector's Properties.
            var parameterMappingSelector = new DynamicInputGroupPropertyModel<ParameterMappingsViewModel>(new ParameterMappingsViewModel(integrationParameters) { DocumentationLink = documentationLink });
            parameterMappingSelector.Properties.AddRange(integrationParameters);
            if (readOnly)
            {
                parameterMappingSelector.SetReadOnly();
            }
            return parameterMappingSelector;
        }

        #endregion Private helpers
    }
}
