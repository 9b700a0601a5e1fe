/*
 * Serves the designer's integration and data-source editors. Each action turns posted or stored
 * configuration into a panel model, a partial view or a JSON payload. Stored settings arrive as
 * string dictionaries keyed by property names. Private builders convert them into typed config
 * models, and further helpers turn those into connection-property models that the panels consume.
 * Test and browse actions take connection details, call the data-source action classes against
 * databases, SharePoint lists and web services, and reshape the first result row into
 * output-parameter maps. Several actions ignore their bound argument and read their input by
 * deserializing a named request value.
 */
using Newtonsoft.Json;
using Fennorix.BPM.Mvc.Actions;
using Fennorix.BPM.Mvc.Models;
using Fennorix.BPM.Mvc.Models.BuiltInContent;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Properties;
using Fennorix.BPM.Mvc.Site.Handlers;
using Fennorix.BPM.Mvc.Site.ViewModels;
using Fennorix.BPM.Mvc.Site.ViewModels.Panels;
using Fennorix.BPM.Mvc.Site.ViewModels.Panels.Template;
using Fennorix.BPM.Mvc.Site.ViewModels.Panels.Template.ConnectionProperties;
using Fennorix.BPM.Mvc.Site.ViewModels.Panels.Template.Integration;
using Fennorix.Common;
using Fennorix.DataSource.Design;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Qframework.Common.Security.Cryptography;
using Fennorix.BPM.Mvc.Site.Properties;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    /// <summary>
    /// Holds no fields of its own. Every action reads the current request and delegates the real
    /// work to the integration and data-source action classes, then wraps the outcome in a panel or
    /// JSON content.
    /// </summary>
    public class ComponentIntegrationController : BPMController
    {
        /// <summary>
        /// Opens the properties form for an integration component class with empty settings. The id
        /// must match a descriptor in the list from IntegrationActions; Find returns null
        /// otherwise, and reading DesignViewName then throws. Passing null as the third argument
        /// makes GetIntegrationChooserForm build blank config models.
        /// </summary>
        [JsonErrorHandler]
        public async Task<ActionResult> GetComponentIntegrationChooser(Guid componentId)
        {
            List<Fennorix.BusinessLayer.Models.IntegrationComponentDescriptorModel> integrationComponents = await IntegrationActions.GetIntegrationComponentClasses();
            Fennorix.BusinessLayer.Models.IntegrationComponentDescriptorModel component = integrationComponents.Find(x => x.IntegrationComponentId == componentId);
            BPMPanel componentPanel = this.GetIntegrationChooserForm(componentId, component.DesignViewName, null);
            return this.PartialView(Views.Shared.JsonResult, componentPanel);
        }

        /// <summary>
        /// Does the same lookup as GetComponentIntegrationChooser, but passes the posted view model
        /// on, so the form is prefilled from its ParameterConfiguration dictionary or
        /// TemplateParameter. ValidateInput(false) lets posted values containing markup characters
        /// past ASP.NET request validation, such as connection strings or JSON header lists.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler]
        [ValidateInput(false)]
        public async Task<ActionResult> EditIntegrationProperties(IntegrationComponentViewModel viewModel)
        {
            List<Fennorix.BusinessLayer.Models.IntegrationComponentDescriptorModel> integrationComponents = await IntegrationActions.GetIntegrationComponentClasses();
            Fennorix.BusinessLayer.Models.IntegrationComponentDescriptorModel component = integrationComponents.Find(x => x.IntegrationComponentId == viewModel.ComponentClassId);
            BPMPanel componentPanel = this.GetIntegrationChooserForm(viewModel.ComponentClassId, component.DesignViewName, viewModel);
            return this.PartialView(Views.Shared.JsonResult, componentPanel);
        }

        /// <summary>
        /// Builds a database config from an integration component's stored settings. The dictionary
        /// wins: when ParameterConfiguration is present, only its keys are read and
        /// TemplateParameter is ignored, even if the dictionary is empty. The template parameter's
        /// Id is used only when there is no dictionary. With both null, a default model comes back.
        /// </summary>
        private DBDataSourceConfigModel GetDbDataSourceConfig(IntegrationComponentViewModel integrationComponent)
        {
            DBDataSourceConfigModel model = new DBDataSourceConfigModel();

            if (integrationComponent.ParameterConfiguration != null)
            {
                Dictionary<string, string> dataSourceConfig = integrationComponent.ParameterConfiguration;

                // Keys are the property names themselves, so this value is stored under
                // "ConnectionString". Renaming the property changes the key, and settings saved
                // under the old name would no longer be read. A missing key leaves the model's
                // default.
                if (dataSourceConfig.ContainsKey(nameof(model.ConnectionString)))
                {
                    model.ConnectionString = dataSourceConfig[nameof(model.ConnectionString)];
                }

                if (dataSourceConfig.ContainsKey(nameof(model.DataBase)))
                {
                    model.DataBase = dataSourceConfig[nameof(model.DataBase)];
                }

                if (dataSourceConfig.ContainsKey(nameof(model.ProviderInvariantName)))
                {
                    model.ProviderInvariantName = dataSourceConfig[nameof(model.ProviderInvariantName)];
                }
            }
            else if (integrationComponent.TemplateParameter != null)
            {
                // Reached only without a dictionary. Only the parameter Id is set here, and every
                // other field keeps the model's default.
                model.ParameterId = integrationComponent.TemplateParameter.Id;
            }

            return model;
        }

        /// <summary>
        /// Uses the same precedence as GetDbDataSourceConfig: the dictionary first, and the
        /// template parameter Id only when no dictionary exists. Values are copied by property-name
        /// key, and absent keys keep their defaults.
        /// </summary>
        private SharePointOnlineListDataSourceConfigModel GetSharePointOnlineListDataSourceConfig(IntegrationComponentViewModel integrationComponent)
        {
            SharePointOnlineListDataSourceConfigModel model = new SharePointOnlineListDataSourceConfigModel();

            if (integrationComponent.ParameterConfiguration != null)
            {
                Dictionary<string, string> dataSourceConfig = integrationComponent.ParameterConfiguration;

                if (dataSourceConfig.ContainsKey(nameof(model.SiteUrl)))
                {
                    model.SiteUrl = dataSourceConfig[nameof(model.SiteUrl)];
                }

                if (dataSourceConfig.ContainsKey(nameof(model.UserName)))
                {
                    model.UserName = dataSourceConfig[nameof(model.UserName)];
                }

                // The password is copied as stored; this builder does no decryption.
                if (dataSourceConfig.ContainsKey(nameof(model.Password)))
                {
                    model.Password = dataSourceConfig[nameof(model.Password)];
                }

                // Guid.Parse throws FormatException when the stored text is not a GUID, so one
                // malformed entry fails the whole form build. An absent key keeps the model's
                // default ListId.
                if (dataSourceConfig.ContainsKey(nameof(model.ListId)))
                {
                    model.ListId = Guid.Parse(dataSourceConfig[nameof(model.ListId)]);
                }
            }
            else if (integrationComponent.TemplateParameter != null)
            {
                model.ParameterId = integrationComponent.TemplateParameter.Id;
            }

            return model;
        }

        /// <summary>
        /// Mirrors the SharePoint Online builder and adds the UseNetworkCredentials flag.
        /// Precedence is the same: ParameterConfiguration first, then TemplateParameter only when
        /// no dictionary exists.
        /// </summary>
        private SharePointListDataSourceConfigModel GetSharePointListDataSourceConfig(IntegrationComponentViewModel integrationComponent)
        {
            SharePointListDataSourceConfigModel model = new SharePointListDataSourceConfigModel();

            if (integrationComponent.ParameterConfiguration != null)
            {
                Dictionary<string, string> dataSourceConfig = integrationComponent.ParameterConfiguration;

                if (dataSourceConfig.ContainsKey(nameof(model.SiteUrl)))
                {
                    model.SiteUrl = dataSourceConfig[nameof(model.SiteUrl)];
                }

                // bool.Parse accepts "True" or "false" in any letter case. It throws
                // FormatException for anything else, such as "1" or "yes".
                if (dataSourceConfig.ContainsKey(nameof(model.UseNetworkCredentials)))
                {
                    model.UseNetworkCredentials = bool.Parse(dataSourceConfig[nameof(model.UseNetworkCredentials)]);
                }

                if (dataSourceConfig.ContainsKey(nameof(model.UserName)))
                {
                    model.UserName = dataSourceConfig[nameof(model.UserName)];
                }

                if (dataSourceConfig.ContainsKey(nameof(model.Password)))
                {
                    model.Password = dataSourceConfig[nameof(model.Password)];
                }

                if (dataSourceConfig.ContainsKey(nameof(model.ListId)))
                {
                    // Same parsing rule as the online builder: text that is not a GUID throws
                    // FormatException.
                    model.ListId = Guid.Parse(dataSourceConfig[nameof(model.ListId)]);
                }
            }
            else if (integrationComponent.TemplateParameter != null)
            {
                model.ParameterId = integrationComponent.TemplateParameter.Id;
            }

            return model;
        }

        /// <summary>
        /// Fills the common web-service fields through UpdateWsBaseDataSourceConfig. With a
        /// dictionary present, ParameterId can come only from its "ParameterId" key;
        /// TemplateParameter is consulted only when no dictionary exists.
        /// </summary>
        private WSDataSourceConfigModel GetWsDataSourceConfig(IntegrationComponentViewModel integrationComponent)
        {
            WSDataSourceConfigModel model = new WSDataSourceConfigModel();

            if (integrationComponent.ParameterConfiguration != null)
            {
                Dictionary<string, string> dataSourceConfig = integrationComponent.ParameterConfiguration;

                this.UpdateWsBaseDataSourceConfig(model, dataSourceConfig);
            }
            else if (integrationComponent.TemplateParameter != null)
            {
                model.ParameterId = integrationComponent.TemplateParameter.Id;
            }

            return model;
        }

        /// <summary>
        /// Starts like GetWsDataSourceConfig by filling the shared fields, then reads the REST-only
        /// fields: HTTP method, headers, and input and output object texts.
        /// </summary>
        private RestWSDataSourceConfigModel GetRestWsDataSourceConfig(IntegrationComponentViewModel integrationComponent)
        {
            RestWSDataSourceConfigModel model = new RestWSDataSourceConfigModel();

            if (integrationComponent.ParameterConfiguration != null)
            {
                Dictionary<string, string> dataSourceConfig = integrationComponent.ParameterConfiguration;
                UpdateWsBaseDataSourceConfig(model, dataSourceConfig);

                if (dataSourceConfig.ContainsKey(nameof(model.HttpMethod)))
                {
                    model.HttpMethod = dataSourceConfig[nameof(model.HttpMethod)];
                }

                if (dataSourceConfig.ContainsKey(nameof(model.Headers)))
                {
                    // The Headers entry holds a JSON array as text, deserialized into a list of
                    // HeaderModel. Malformed JSON makes JsonConvert throw, and the text "null"
                    // yields a null list.
                    model.Headers = JsonConvert.DeserializeObject<List<HeaderModel>>(dataSourceConfig[nameof(model.Headers)]);
                }

                if (dataSourceConfig.ContainsKey(nameof(model.InputObject)))
                {
                    model.InputObject = dataSourceConfig[nameof(model.InputObject)];
                }

                if (dataSourceConfig.ContainsKey(nameof(model.OutputObject)))
                {
                    model.OutputObject = dataSourceConfig[nameof(model.OutputObject)];
                }
            }
            // Unlike the other builders, this check is not an else branch. When a template
            // parameter is present, its Id replaces any ParameterId read from the dictionary.
            // Example: a dictionary ParameterId of A and a TemplateParameter.Id of B give a model
            // ParameterId of B.
            if (integrationComponent.TemplateParameter != null)
            {
                model.ParameterId = integrationComponent.TemplateParameter.Id;
            }

            return model;
        }

        /// <summary>
        /// Copies the fields shared by plain and REST web-service configs onto an existing model in
        /// place. Because it takes the common base type, GetWsDataSourceConfig and
        /// GetRestWsDataSourceConfig both pass their own model to it. Each key is optional, and
        /// absent keys leave the current values untouched.
        /// </summary>
        private void UpdateWsBaseDataSourceConfig(WSBaseDataSourceConfigModel wsBaseModel, Dictionary<string, string> dataSourceConfig)
        {
            if (dataSourceConfig.ContainsKey(nameof(wsBaseModel.Url)))
            {
                wsBaseModel.Url = dataSourceConfig[nameof(wsBaseModel.Url)];
            }
            if (dataSourceConfig.ContainsKey(nameof(wsBaseModel.UseNetworkCredentials)))
            {
                wsBaseModel.UseNetworkCredentials = bool.Parse(dataSourceConfig[nameof(wsBaseModel.UseNetworkCredentials)]);
            }
            if (dataSourceConfig.ContainsKey(nameof(wsBaseModel.UserName)))
            {
                wsBaseModel.UserName = dataSourceConfig[nameof(wsBaseModel.UserName)];
            }
            if (dataSourceConfig.ContainsKey(nameof(wsBaseModel.Password)))
            {
                wsBaseModel.Password = dataSourceConfig[nameof(wsBaseModel.Password)];
            }
            if (dataSourceConfig.ContainsKey(nameof(wsBaseModel.Method)))
            {
                wsBaseModel.Method = dataSourceConfig[nameof(wsBaseModel.Method)];
            }
            if (dataSourceConfig.ContainsKey(nameof(wsBaseModel.ParameterId)))
            {
                // new Guid(string) throws FormatException on text that is not a GUID, just as
                // Guid.Parse does in the SharePoint builders.
                wsBaseModel.ParameterId = new Guid(dataSourceConfig[nameof(wsBaseModel.ParameterId)]);
            }
        }

        /// <summary>
        /// Picks the properties panel from the descriptor's DesignViewName. For each kind it builds
        /// a config model, left blank when integrationComponentModel is null or filled by the
        /// matching builder. It then derives connection properties from that config and hands both,
        /// with the class id, to the panel constructor.
        /// </summary>
        private BPMPanel GetIntegrationChooserForm(Guid componentClassId, string integrationComponent, IntegrationComponentViewModel integrationComponentModel)
        {
            // Enum.Parse is case-sensitive here and throws ArgumentException when the view name is
            // not an IntegrationChooser member name; "DatabaseIntegration", for example, selects
            // the first case. A numeric string also parses, and a number with no case below falls
            // to the default branch.
            IntegrationChooser integrationChooser = (IntegrationChooser)Enum.Parse(typeof(IntegrationChooser), integrationComponent);
            switch (integrationChooser)
            {
                case IntegrationChooser.DatabaseIntegration:
                    DBDataSourceConfigModel dbConfig = integrationComponentModel != null ? this.GetDbDataSourceConfig(integrationComponentModel) : new DBDataSourceConfigModel();
                    // The instance overload returns null when the config has no connection string.
                    // A blank config has none, so the panel for a new component receives null
                    // connection properties.
                    DatabaseConnectionPropertiesModel connectionProperties = this.GetConnectionProperties(dbConfig);
                    return new DatabaseIntegrationPropertiesPanel(dbConfig, connectionProperties, componentClassId);
                case IntegrationChooser.SharePointIntegration:
                    SharePointListDataSourceConfigModel spConfig = integrationComponentModel != null ? this.GetSharePointListDataSourceConfig(integrationComponentModel) : new SharePointListDataSourceConfigModel();
                    // GetSharePointConnectionProperties returns null while the config's ListId is
                    // Guid.Empty, as it is for a blank config.
                    SharePointListConnectionPropertiesModel spConnectionProperties = this.GetSharePointConnectionProperties(spConfig);
                    return new SharePointIntegrationPropertiesPanel(spConfig, spConnectionProperties, componentClassId);
                case IntegrationChooser.WebServiceIntegration:
                    WSDataSourceConfigModel wsConfig = integrationComponentModel != null ? this.GetWsDataSourceConfig(integrationComponentModel) : new WSDataSourceConfigModel();
                    // Web-service connection properties are always an object, even for a blank
                    // config, because GetWebServiceConnectionProperties only null-checks the model
                    // before copying.
                    WebServiceConnectionPropertiesModel webServiceConnectionPropertiesModel = this.GetWebServiceConnectionProperties(wsConfig);
                    return new WebServiceIntegrationPropertiesPanel(wsConfig, webServiceConnectionPropertiesModel, componentClassId);
                case IntegrationChooser.RestWebServiceIntegration:
                    RestWSDataSourceConfigModel restWsConfig = integrationComponentModel != null ? this.GetRestWsDataSourceConfig(integrationComponentModel) : new RestWSDataSourceConfigModel();
                    // The REST branch also uses GetWebServiceConnectionProperties, not
                    // GetRestWebServiceConnectionProperties, so a blank REST config gets a
                    // non-null, empty connection model here.
                    WebServiceConnectionPropertiesModel restWebServiceConnectionPropertiesModel = this.GetWebServiceConnectionProperties(restWsConfig);
                    return new RestWebServiceIntegrationPropertiesPanel(restWsConfig, restWebServiceConnectionPropertiesModel, componentClassId);
                case IntegrationChooser.SharePointOnlineIntegration:
                    SharePointOnlineListDataSourceConfigModel spOnlineConfig = integrationComponentModel != null ? this.GetSharePointOnlineListDataSourceConfig(integrationComponentModel) : new SharePointOnlineListDataSourceConfigModel();
                    SharePointOnlineListConnectionPropertiesModel spOnlineConnectionProperties = this.GetSharePointOnlineConnectionProperties(spOnlineConfig);
                    return new SharePointOnlineIntegrationPropertiesPanel(spOnlineConfig, spOnlineConnectionProperties, componentClassId);
                default:
                    // Reached for a parsed value that has no case, such as an undefined number.
                    throw new ArgumentOutOfRangeException(nameof(integrationComponent));
            }
        }

        /// <summary>
        /// Renders the component's design view directly. DesignViewName is used as the partial view
        /// name and the posted component is its model. Like GetComponentIntegrationChooser, this
        /// requires componentId to match a descriptor.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [JsonErrorHandler]
        public async Task<ActionResult> ComponentIntegrationChooser(Guid componentId, IntegrationComponentViewModel component)
        {
            List<Fennorix.BusinessLayer.Models.IntegrationComponentDescriptorModel> integrationComponents = await IntegrationActions.GetIntegrationComponentClasses();
            Fennorix.BusinessLayer.Models.IntegrationComponentDescriptorModel integrationComponent = integrationComponents.Find(x => x.IntegrationComponentId == componentId);
            return this.PartialView(integrationComponent.DesignViewName, component);
        }

        /// <summary>
        /// Builds the operation-mapping panel from one or more configured components. For each
        /// component it looks up the descriptor and asks IntegrationActions for the methods grouped
        /// by operation name, adding one ComponentClassViewModel per operation. Example: two
        /// components exposing three and two operations yield five entries, in component order and
        /// then in dictionary key order.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [JsonErrorHandler]
        public async Task<ActionResult> GetOperationMappings(List<IntegrationComponentViewModel> components)
        {
            // The bound argument is replaced by the JSON in the request value "component", so
            // whatever the model binder produced is discarded.
            components = this.Deserialize<List<IntegrationComponentViewModel>>("component");
            OperationsMappingViewModel operationMappingModel = new OperationsMappingViewModel();

            foreach (var component in components)
            {
                // The descriptor list is fetched on every iteration. A ComponentClassId that
                // matches no descriptor passes null on to GetIntegrationComponentMethods.
                List<Fennorix.BusinessLayer.Models.IntegrationComponentDescriptorModel> integrationComponents = await IntegrationActions.GetIntegrationComponentClasses();
                Fennorix.BusinessLayer.Models.IntegrationComponentDescriptorModel integrationComponent = integrationComponents.Find(x => x.IntegrationComponentId == component.ComponentClassId);
                // Methods are resolved from the descriptor together with the component's own
                // parameter dictionary and template parameter. The result is keyed by operation
                // name.
                Dictionary<string, List<ComponentMethodModel>> integrationComponentMethods = IntegrationActions.GetIntegrationComponentMethods(integrationComponent, component.ParameterConfiguration, component.TemplateParameter);
                foreach (string operationName in integrationComponentMethods.Keys)
                {
                    // Each entry carries the class id, one operation's method list and the whole
                    // posted component view model.
                    ComponentClassViewModel componentClass = new ComponentClassViewModel()
                    {
                        ClassId = component.ComponentClassId,
                        OperationName = operationName,
                        Methods = integrationComponentMethods[operationName],
                        IntegrationComponent = component
                    };
                    operationMappingModel.ComponentClasses.Add(componentClass);
                }
            }

            OperationMappingPanel panel = new OperationMappingPanel(operationMappingModel);
            return this.PartialView(Properties.Views.IntegrationsChooser.GetOperationParameters, panel);
        }

        /// <summary>
        /// Generates integration code for the selected methods. Each entry is checked inside the
        /// loop, and an entry lacking IntegrationComponent or Method throws TechnicalException
        /// before any code is generated. Valid entries become IntegrationComponentMethodModel items
        /// that pair the method with its descriptor, parameter dictionary and template parameter.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [JsonErrorHandler]
        public async Task<ContentResult> CreateIntegrationCode(List<MethodViewModel> methods)
        {
            // As in GetOperationMappings, the bound list is replaced by the JSON in the request
            // value "methods".
            methods = this.Deserialize<List<MethodViewModel>>("methods");
            List<IntegrationComponentMethodModel> componentMethodModels = new List<IntegrationComponentMethodModel>();
            foreach (MethodViewModel integrationComponent in methods)
            {
                var myClass = integrationComponent;

                if (myClass.IntegrationComponent == null || myClass.Method == null)
                {
                    // The BadRequest resource serves as a format string, and the fixed detail text
                    // fills its placeholder.
                    throw new TechnicalException(string.Format(Qframework.Web.Mvc.Properties.Resources.BadRequest, "Code generator failed."));
                }
                List<Fennorix.BusinessLayer.Models.IntegrationComponentDescriptorModel> integrationComponents = await IntegrationActions.GetIntegrationComponentClasses();
                Fennorix.BusinessLayer.Models.IntegrationComponentDescriptorModel integrationComponentDescriptor = integrationComponents.Find(x => x.IntegrationComponentId == integrationComponent.IntegrationComponent.ComponentClassId);
                componentMethodModels.Add(new IntegrationComponentMethodModel
                {
                    Method = integrationComponent.Method,
                    IntegrationComponent = integrationComponentDescriptor,
                    ParameterConfiguration = integrationComponent.IntegrationComponent.ParameterConfiguration,
                    ParameterModel = integrationComponent.IntegrationComponent.TemplateParameter
                });
            }

            // All collected method models go to GetIntegrationOperationCode in one call, producing
            // a single code result for the whole selection.
            var integrationCode = IntegrationActions.GetIntegrationOperationCode(componentMethodModels);
            IntegrationCodeResultViewModel model = new IntegrationCodeResultViewModel()
            {
                Code = integrationCode,
                Message = Properties.Resources.CodeGeneratedCorrectly
            };

            // The generated code and a fixed success message are serialized with SerializeOkJson
            // and sent as text, using the content type that ControllersHelper supplies.
            return this.Content(ControllersHelper.SerializeOkJson(this, model), ControllersHelper.JsonArrayContentType);
        }

        /// <summary>
        /// Returns the properties panel for a control's data source. The saved config is read from
        /// the request value "config". It is reused only when it exists and has the requested
        /// DataSourceType; otherwise a blank model of the requested kind replaces it. Example: a
        /// config saved as Database but requested as SharePoint is dropped, and a new
        /// SharePointListDataSourceConfigModel is used.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [JsonErrorHandler]
        public ActionResult GetDataSourceTypeProperties(DataSourceType dataSourceType, ControlType controlType, bool isDecimal = false, bool isReadOnly = false)
        {
            var config = this.Deserialize<DataSourceConfigBaseModel>("config");
            bool shouldCreateNewModel = config == null || config.DataSourceType != dataSourceType;

            switch (dataSourceType)
            {
                case DataSourceType.Database:
                    if (shouldCreateNewModel)
                    {
                        config = new DBDataSourceConfigModel();
                    }
                    // When the config is reused, this cast succeeds only if the deserialized
                    // object is really a DBDataSourceConfigModel; otherwise it throws
                    // InvalidCastException. The same holds for the casts in the other branches.
                    return this.DbDataSourceProperties((DBDataSourceConfigModel)config, isReadOnly, controlType);

                case DataSourceType.SharePoint:
                    if (shouldCreateNewModel)
                    {
                        config = new SharePointListDataSourceConfigModel();
                    }
                    return this.SharePointListDataSourceProperties((SharePointListDataSourceConfigModel)config, isReadOnly, controlType);

                case DataSourceType.WebService:
                    if (shouldCreateNewModel)
                    {
                        config = new WSDataSourceConfigModel();
                    }
                    return this.WebServiceDataSourceProperties((WSDataSourceConfigModel)config, isReadOnly, controlType);

                case DataSourceType.RestWebService:
                    if (shouldCreateNewModel)
                    {
                        config = new RestWSDataSourceConfigModel();
                    }
                    return this.RestWebServiceDataSourceProperties((RestWSDataSourceConfigModel)config, isReadOnly, controlType);

                case DataSourceType.SharePointOnline:
                    if (shouldCreateNewModel)
                    {
                        config = new SharePointOnlineListDataSourceConfigModel();
                    }
                    return this.SharePointOnlineListDataSourceProperties((SharePointOnlineListDataSourceConfigModel)config, isReadOnly, controlType);

                // List and any value without its own case land here. This is the only branch that
                // uses isDecimal, and it does not pass controlType on.
                case DataSourceType.List:
                default:
                    if (shouldCreateNewModel)
                    {
                        config = new ListDataSourceConfigModel();
                    }
                    return this.ListDataSourceProperties((ListDataSourceConfigModel)config, isDecimal, isReadOnly);
            }
        }

        /// <summary>
        /// Returns the properties panel for a template parameter of the given type. Existing
        /// properties are read from the request value named by ControllersHelper.CollectionName and
        /// reused only when their ParameterType equals the requested type; otherwise each branch
        /// starts from a new model. Every branch builds its panel with the read-only flag and panel
        /// type, then switches it to read-only mode when asked.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        public async Task<ActionResult> GetParameterProperties(TemplateParameterType templateParameterType, bool isReadOnly, PanelType panelType)
        {
            TemplateParameterPropertiesBaseModel templateParameterProperties = this.Deserialize<TemplateParameterPropertiesBaseModel>(ControllersHelper.CollectionName);
            // A null result from Deserialize counts as a mismatch, so each branch then starts from
            // a fresh model.
            bool isSameParameterType = templateParameterProperties != null && templateParameterProperties.ParameterType == templateParameterType;

            switch (templateParameterType)
            {
                case TemplateParameterType.Database:

                    // Reused database properties go through the static GetConnectionProperties,
                    // which parses the decrypted connection string to refill the server and
                    // credential fields. The provider dictionary is loaded on every call and
                    // handed to the panel.
                    DatabaseConnectionPropertiesModel databaseConnectionProperties = isSameParameterType ? GetConnectionProperties(templateParameterProperties as ConnectionPropertiesBaseModel) : new DatabaseConnectionPropertiesModel();
                    Dictionary<string, string> providers = DBDataSourceActions.Instance.GetDatabaseProviders();
                    BPMPanel databaseConnectionPropertiesPanel = new DatabaseConnectionPropertiesPanel(isReadOnly, panelType, providers, databaseConnectionProperties);

                    if (isReadOnly)
                    {
                        databaseConnectionPropertiesPanel.SetReadOnlyMode();
                    }

                    return this.PartialView(Views.Shared.JsonResult, databaseConnectionPropertiesPanel);

                case TemplateParameterType.WebService:

                    // The as operator yields null when the deserialized object is not of this
                    // subtype, so the panel can receive null even when ParameterType matched.
                    WebServiceConnectionPropertiesModel webServiceConnectionProperties = isSameParameterType ? templateParameterProperties as WebServiceConnectionPropertiesModel : new WebServiceConnectionPropertiesModel();
                    BPMPanel webServiceConnectionPropertiesPanel = new WebServiceConnectionPropertiesPanel(isReadOnly, panelType, webServiceConnectionProperties);

                    if (isReadOnly)
                    {
                        webServiceConnectionPropertiesPanel.SetReadOnlyMode();
                    }

                    return this.PartialView(Views.Shared.JsonResult, webServiceConnectionPropertiesPanel);

                case TemplateParameterType.SharePoint:

                    SharePointListConnectionPropertiesModel sharePointConnectionProperties = isSameParameterType ? templateParameterProperties as SharePointListConnectionPropertiesModel : new SharePointListConnectionPropertiesModel();
                    // GetSharePointListName returns an empty string without calling
                    // SharePointListDataSourceActions when ListId is empty. It also returns an
                    // empty string when that call throws, so the panel still gets a name value.
                    var sharePointListName = GetSharePointListName(sharePointConnectionProperties, false);
                    BPMPanel sharePointConnectionPropertiesPanel = new SharePointListConnectionPropertiesPanel(isReadOnly, panelType, sharePointListName, sharePointConnectionProperties);

                    if (isReadOnly)
                    {
                        sharePointConnectionPropertiesPanel.SetReadOnlyMode();
                    }

                    return this.PartialView(Views.Shared.JsonResult, sharePointConnectionPropertiesPanel);

                case TemplateParameterType.Password:

                    PasswordParameterPropertiesModel passwordParameterProperties = isSameParameterType ? templateParameterProperties as PasswordParameterPropertiesModel : new PasswordParameterPropertiesModel();
                    BPMPanel passwordParameterPropertiesPanel = new PasswordParameterPropertiesPanel(isReadOnly, panelType, passwordParameterProperties);

                    if (isReadOnly)
                    {
                        passwordParameterPropertiesPanel.SetReadOnlyMode();
                    }

                    return this.PartialView(Views.Shared.JsonResult, passwordParameterPropertiesPanel);

                case TemplateParameterType.SharePointOnline:

                    SharePointOnlineListConnectionPropertiesModel sharePointOnlineConnectionProperties = isSameParameterType ? templateParameterProperties as SharePointOnlineListConnectionPropertiesModel : new SharePointOnlineListConnectionPropertiesModel();
                    // Passing true selects the SharePoint Online lookup in GetSharePointListName.
                    var sharePointOnlineListName = GetSharePointListName(sharePointOnlineConnectionProperties, true);
                    BPMPanel sharePointOnlineConnectionPropertiesPanel = new SharePointOnlineListConnectionPropertiesPanel(isReadOnly, panelType, sharePointOnlineListName, sharePointOnlineConnectionProperties);

                    if (isReadOnly)
                    {
                        sharePointOnlineConnectionPropertiesPanel.SetReadOnlyMode();
                    }

                    return this.PartialView(Views.Shared.JsonResult, sharePointOnlineConnectionPropertiesPanel);

                case TemplateParameterType.BuiltIn:

                    ConnectionParameterPropertiesModel builtInParameterProperties = isSameParameterType ? templateParameterProperties as ConnectionParameterPropertiesModel : new ConnectionParameterPropertiesModel();
                    // Built-in parameters need stepper details that are loaded asynchronously from
                    // BuiltInIntegrationActions before the panel can be constructed.
                    ConnectionParameterStepperModel step = await BuiltInIntegrationActions.GetConnectionParameterDetailsForStepper(builtInParameterProperties);
                    BPMPanel builtInParameterPropertiesPanel = new ConnectionParameterPropertiesPanel(isReadOnly, panelType, step);

                    if (isReadOnly)
                    {
                        builtInParameterPropertiesPanel.SetReadOnlyMode();
                    }

                    return this.PartialView(Views.Shared.JsonResult, builtInParameterPropertiesPanel);
                // Text parameters and any type not listed above fall back to the text parameter
                // panel.
                default:

                    TextParameterPropertiesModel textParameterProperties = isSameParameterType ? templateParameterProperties as TextParameterPropertiesModel : new TextParameterPropertiesModel();
                    BPMPanel textParameterPropertiesPanel = new TextParameterPropertiesPanel(isReadOnly, panelType, textParameterProperties);

                    if (isReadOnly)
                    {
                        textParameterPropertiesPanel.SetReadOnlyMode();
                    }

                    return this.PartialView(Views.Shared.JsonResult, textParameterPropertiesPanel);
            }
        }

        /// <summary>
        /// Refills a database connection model from its own connection string. The model must
        /// really be a DatabaseConnectionPropertiesModel, because the as result is used without a
        /// null check. ReadConnectionStringProperties fills the ref locals. Only when it returns
        /// true are the server name, integrated-security flag, user name and password copied back;
        /// on false, the model is returned as it came in.
        /// </summary>
        private static DatabaseConnectionPropertiesModel GetConnectionProperties(ConnectionPropertiesBaseModel model)
        {
            DatabaseConnectionPropertiesModel connectionProperties = model as DatabaseConnectionPropertiesModel;
            string database = string.Empty;
            string serverName = string.Empty;
            bool integratedSecurity = false;
            string userName = string.Empty;
            string password = string.Empty;

            // The decrypted connection string is the text being parsed, interpreted according to
            // the model's provider.
            if (DBDataSourceActions.Instance.ReadConnectionStringProperties(connectionProperties.Provider, connectionProperties.DecryptedConnectionString, ref database, ref serverName, ref integratedSecurity, ref userName, ref password))
            {
                connectionProperties.ServerName = serverName;
                connectionProperties.UseNetworkCredentials = integratedSecurity;
                connectionProperties.UserName = userName;
                connectionProperties.SetDecryptedPassword(password);
            }

            return connectionProperties;
        }

        /// <summary>
        /// Resolves a list's display name for the connection panels. Guid.Empty returns an empty
        /// string at once, without calling SharePointListDataSourceActions.
        /// </summary>
        private static string GetSharePointListName(SharePointBaseListConnectionPropertiesModel connectionProperties, bool isOnline)
        {
            if (connectionProperties.ListId == Guid.Empty)
            {
                return string.Empty;
            }

            string listName;
            try
            {
                listName = SharePointListDataSourceActions.Instance.GetSharePointListName(connectionProperties.SiteUrl, connectionProperties.UseNetworkCredentials, connectionProperties.UserName, connectionProperties.DecryptedPassword, connectionProperties.ListId, isOnline);
            }
            catch
            {
                // Any exception from the lookup is swallowed and becomes an empty name, so
                // building the panel never fails on this step.
                listName = string.Empty;
            }

            return listName;
        }

        /// <summary>
        /// Builds the web-service data-source panel. Connection properties come from
        /// GetWebServiceConnectionProperties, which returns an empty object for a null model. The
        /// validations follow the control type through GetDataSourceValidations.
        /// </summary>
        public ActionResult WebServiceDataSourceProperties(WSDataSourceConfigModel model, bool isReadOnly, ControlType controlType)
        {
            WebServiceConnectionPropertiesModel connectionProperties = this.GetWebServiceConnectionProperties(model);
            WebServiceDataSourcePropertiesPanel panel = new WebServiceDataSourcePropertiesPanel(model, connectionProperties, this.GetDataSourceValidations(controlType));

            if (isReadOnly)
            {
                panel.SetReadOnlyMode();
            }

            return this.PartialView(Views.Shared.JsonResult, panel);
        }

        /// <summary>
        /// Unlike WebServiceDataSourceProperties, this uses GetRestWebServiceConnectionProperties,
        /// which yields null connection properties until the config has a Url. That helper reads
        /// the model without a null check, so the model must not be null.
        /// </summary>
        public ActionResult RestWebServiceDataSourceProperties(RestWSDataSourceConfigModel model, bool isReadOnly, ControlType controlType)
        {
            WebServiceConnectionPropertiesModel connectionProperties = this.GetRestWebServiceConnectionProperties(model);
            RestWebServiceDataSourcePropertiesPanel panel = new RestWebServiceDataSourcePropertiesPanel(model, connectionProperties, this.GetDataSourceValidations(controlType));

            if (isReadOnly)
            {
                panel.SetReadOnlyMode();
            }

            return this.PartialView(Views.Shared.JsonResult, panel);
        }

        /// <summary>
        /// A null model is replaced by a blank one first. Connection properties stay null until the
        /// config has a connection string, and the panel is always created as PanelType.Embedded.
        /// </summary>
        private ActionResult DbDataSourceProperties(DBDataSourceConfigModel model, bool isReadOnly, ControlType controlType)
        {
            model = model ?? new DBDataSourceConfigModel();
            DatabaseConnectionPropertiesModel connectionProperties = this.GetConnectionProperties(model);
            DatabaseDataSourcePropertiesPanel panel = new DatabaseDataSourcePropertiesPanel(model, connectionProperties, this.GetDataSourceValidations(controlType), PanelType.Embedded);

            if (isReadOnly)
            {
                panel.SetReadOnlyMode();
            }

            return this.PartialView(Views.Shared.JsonResult, panel);
        }

        /// <summary>
        /// Derives which checks the data-source panel applies from the control type. Parameters are
        /// supported for Combo, Autocomplete and Lookup. A description is required for every type
        /// except Grid. The id filter is tested for Lookup and Autocomplete, and the description
        /// filter only for Autocomplete. Example: Lookup gives true, true, true, false; Grid gives
        /// false for all four.
        /// </summary>
        private DataSourceValidations GetDataSourceValidations(ControlType controlType)
        {
            DataSourceValidations validations = new DataSourceValidations();
            validations.AreParametersSupported = controlType == ControlType.Combo || controlType == ControlType.Autocomplete || controlType == ControlType.Lookup;
            validations.IsDescriptionRequired = controlType != ControlType.Grid;
            validations.ShouldTestIdFilter = controlType == ControlType.Lookup || controlType == ControlType.Autocomplete;
            validations.ShouldTestDescriptionFilter = controlType == ControlType.Autocomplete;
            return validations;
        }

        /// <summary>
        /// A null model is replaced by a blank one. Connection properties stay null while the
        /// config's ListId is Guid.Empty.
        /// </summary>
        public ActionResult SharePointListDataSourceProperties(SharePointListDataSourceConfigModel model, bool isReadOnly, ControlType controlType)
        {
            model = model ?? new SharePointListDataSourceConfigModel();
            SharePointListConnectionPropertiesModel connectionProperties = this.GetSharePointConnectionProperties(model);
            SharePointDataSourcePropertiesPanel panel = new SharePointDataSourcePropertiesPanel(model, connectionProperties, this.GetDataSourceValidations(controlType));

            if (isReadOnly)
            {
                panel.SetReadOnlyMode();
            }

            return this.PartialView(Views.Shared.JsonResult, panel);
        }

        /// <summary>
        /// Same steps as SharePointListDataSourceProperties, using the online config and connection
        /// models.
        /// </summary>
        public ActionResult SharePointOnlineListDataSourceProperties(SharePointOnlineListDataSourceConfigModel model, bool isReadOnly, ControlType controlType)
        {
            model = model ?? new SharePointOnlineListDataSourceConfigModel();
            SharePointOnlineListConnectionPropertiesModel connectionProperties = this.GetSharePointOnlineConnectionProperties(model);
            SharePointOnlineDataSourcePropertiesPanel panel = new SharePointOnlineDataSourcePropertiesPanel(model, connectionProperties, this.GetDataSourceValidations(controlType));

            if (isReadOnly)
            {
                panel.SetReadOnlyMode();
            }

            return this.PartialView(Views.Shared.JsonResult, panel);
        }

        /// <summary>
        /// The model goes to the panel exactly as received, with no null replacement. No
        /// DataSourceValidations are built for list data sources; only the decimal flag shapes the
        /// panel.
        /// </summary>
        public ActionResult ListDataSourceProperties(ListDataSourceConfigModel listDataSourceConfigModel, bool isDecimal = false, bool isReadOnly = false)
        {
            ListDataSourcePropertiesPanel panel = new ListDataSourcePropertiesPanel(listDataSourceConfigModel, isDecimal);

            if (isReadOnly)
            {
                panel.SetReadOnlyMode();
            }

            return this.PartialView(Views.Shared.JsonResult, panel);
        }

        /// <summary>
        /// Returns a group's connection parameter types as a JSON result. The action answers GET
        /// requests only.
        /// </summary>
        [HttpGet]
        [JsonErrorHandler]
        public async Task<ActionResult> GetConnectionParameterTypes(Guid groupId)
        {
            List<SimpleConnectionParameterTypeModel> types = await BuiltInIntegrationActions.GetConnectionParameterTypes(groupId);
            return Qframework.Web.Mvc.ControllersHelper.OkJsonResult(this, types);
        }

        /// <summary>
        /// Loads the form model for a connection parameter type and renders the partial view that
        /// the model itself names. The model is wrapped together with the property list from
        /// GetProperties.
        /// </summary>
        [HttpGet]
        public async Task<ActionResult> GetConnectionParameterForm(Guid parameterTypeId)
        {
            ConnectionParameterFormModel viewModel = await BuiltInIntegrationActions.GetConnectionParameterForm(parameterTypeId);
            var configModel = new DynamicInputGroupPropertyModel<ConnectionParameterFormModel>
            {
                Properties = viewModel.GetProperties(),
                ViewModel = viewModel
            };
            return this.PartialView(viewModel.PartialView, configModel);
        }

        /// <summary>
        /// Tests a SharePoint list connection from separate dialog fields. A non-empty password
        /// arrives RSA-encrypted and is decrypted first; null or empty is passed on unchanged.
        /// Guid.Empty is passed as the list id, and the result is returned as JSON text.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler]
        public ContentResult TestSPListConnection(string siteUrl, bool networkCredentials, string userName, string userPassword)
        {
            userPassword = string.IsNullOrEmpty(userPassword) ? userPassword : RSAEncryptionHelper.DecryptToString(userPassword);
            var result = SharePointListDataSourceActions.Instance.TestSharePointListConnection(siteUrl, networkCredentials, userName, userPassword, Guid.Empty);
            return this.Content(ControllersHelper.SerializeOkJson(this, result), ControllersHelper.JsonArrayContentType);
        }

        /// <summary>
        /// Works like TestSPListConnection, but for SharePoint Online, which takes no
        /// network-credentials flag.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler]
        public ContentResult TestSPOnlineListConnection(string siteUrl, string userName, string userPassword)
        {
            userPassword = string.IsNullOrEmpty(userPassword) ? userPassword : RSAEncryptionHelper.DecryptToString(userPassword);
            var result = SharePointListDataSourceActions.Instance.TestSharePointOnlineListConnection(siteUrl, userName, userPassword, Guid.Empty);
            return this.Content(ControllersHelper.SerializeOkJson(this, result), ControllersHelper.JsonArrayContentType);
        }

        /// <summary>
        /// Opens the SQL query builder with the database's table list. Connection details come from
        /// the bound argument or, when that is null, from the JSON in the request value named by
        /// ControllersHelper.CollectionName. When neither exists, connection stays null and reading
        /// its Provider throws.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler]
        public ActionResult SqlQueryBuilder(DatabaseConnectionPropertiesModel connectionProperties)
        {
            DatabaseConnectionPropertiesModel connection = connectionProperties ?? (this.Get(ControllersHelper.CollectionName) != null
                ? ControllersHelper.Deserialize<DatabaseConnectionPropertiesModel>(this, ControllersHelper.CollectionName)
                : null);
            // Tables are listed through the decrypted connection string and the selected database.
            List<string> tables = DBDataSourceActions.Instance.GetDatabaseTables(connection.Provider, connection.DecryptedConnectionString, connection.Database);
            SqlQueryBuilderModel model = new SqlQueryBuilderModel
            {
                Tables = tables,
                DBConfig = connection
            };

            SqlQueryBuilderPanel panel = new SqlQueryBuilderPanel(model);
            return this.PartialView(Views.Shared.JsonResult, panel);
        }

        /// <summary>
        /// Uses the same fallback as SqlQueryBuilder, for SharePoint. The list's fields are read
        /// with the decrypted password, and the online flag comes from ParameterType, so one action
        /// serves both kinds of SharePoint list.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler]
        public ActionResult CamlQueryBuilder(SharePointBaseListConnectionPropertiesModel connectionProperties)
        {
            SharePointBaseListConnectionPropertiesModel connection = connectionProperties ?? (this.Get(ControllersHelper.CollectionName) != null
                ? ControllersHelper.Deserialize<SharePointBaseListConnectionPropertiesModel>(this, ControllersHelper.CollectionName)
                : null);
            Dictionary<string, FieldItemModel> fields = SharePointListDataSourceActions.Instance.GetSharePointListFields(connection.SiteUrl, connection.UseNetworkCredentials, connection.UserName, connection.DecryptedPassword, connection.ListId, connection.ParameterType == TemplateParameterType.SharePointOnline);
            CamlQueryBuilderModel model = new CamlQueryBuilderModel
            {
                Fields = fields,
                SPConfig = connection
            };

            CamlQueryBuilderPanel panel = new CamlQueryBuilderPanel(model);
            return this.PartialView(Views.Shared.JsonResult, panel);
        }

        /// <summary>
        /// Tests a database connection assembled from separate fields. additionalParameters is a
        /// JSON object of string pairs, deserialized into a dictionary. The password is
        /// RSA-decrypted only when it is non-empty.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler]
        public ContentResult TestDBConnection(string provider, string serverName, bool integratedSecurity, string userName, string userPassword, string additionalParameters)
        {
            Dictionary<string, string> additionalParametersDictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(additionalParameters);
            userPassword = string.IsNullOrEmpty(userPassword) ? userPassword : RSAEncryptionHelper.DecryptToString(userPassword);
            var result = DBDataSourceActions.Instance.TestDatabaseConnection(provider, serverName, integratedSecurity, userName, userPassword, additionalParametersDictionary);
            return this.Content(ControllersHelper.SerializeOkJson(this, result), ControllersHelper.JsonArrayContentType);
        }

        /// <summary>
        /// Lists a table's columns with their domain types as JSON. dbConfig falls back to the JSON
        /// in the request value "dbConfig" when it is not bound. The query reads the sys.columns
        /// catalog for every table in the database, and the rows for tableName are then picked out
        /// in memory.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [JsonErrorHandler]
        public ContentResult GetColumnsOfTable(string tableName, DatabaseConnectionPropertiesModel dbConfig)
        {
            dbConfig = dbConfig ?? (this.Get("dbConfig") != null
                ? ControllersHelper.Deserialize<DatabaseConnectionPropertiesModel>(this, "dbConfig")
                : null);
            DataTable columns = DBDataSourceActions.Instance.ExecuteQuery(dbConfig.Provider, dbConfig.DecryptedConnectionString, dbConfig.Database, @"SELECT Table_Name = OBJECT_NAME(c.OBJECT_ID), Field_Name = c.name, Field_Type = TYPE_NAME(system_type_id), c.max_length, c.precision FROM sys.columns AS c").Tables[0];
            List<ColumnViewModel> cols = new List<ColumnViewModel>();
            // DataTable.Select takes a filter expression, so single quotes in the name are doubled
            // to keep it inside the literal; "Order's" becomes Table_Name='Order''s'. Matching
            // rows are sorted by Field_Name ascending. A null tableName gives Table_Name='' and so
            // no rows.
            DataRow[] rows = columns.Select("Table_Name='" + tableName?.Replace("'", "''") + "'", "Field_Name ASC");
            foreach (DataRow c in rows)
            {
                ColumnViewModel col = new ColumnViewModel
                {
                    Name = c["Field_Name"].ToString(),
                };

                // The provider-specific type name is mapped to a DbType, which is then folded into
                // four domain types; Guid counts as String. A DbType with no case here, such as
                // Binary or Xml, leaves col.Type at its default value.
                switch (DatabaseHelper.DatabaseTypeToDBType(c["Field_Type"].ToString(), dbConfig.Provider))
                {
                    case System.Data.DbType.String:
                    case System.Data.DbType.StringFixedLength:
                    case System.Data.DbType.AnsiString:
                    case System.Data.DbType.AnsiStringFixedLength:
                    case System.Data.DbType.Guid:
                        col.Type = DomainDataType.String;
                        break;

                    case System.Data.DbType.Date:
                    case System.Data.DbType.DateTime:
                    case System.Data.DbType.DateTime2:
                    case System.Data.DbType.DateTimeOffset:
                        col.Type = DomainDataType.Date;
                        break;
                    case System.Data.DbType.Boolean:
                        col.Type = DomainDataType.Bool;
                        break;
                    case System.Data.DbType.Single:
                    case System.Data.DbType.Double:
                    case System.Data.DbType.Decimal:
                        col.Type = DomainDataType.Decimal;
                        break;

                    case System.Data.DbType.Int16:
                    case System.Data.DbType.Int32:
                    case System.Data.DbType.Int64:
                    case System.Data.DbType.UInt16:
                    case System.Data.DbType.UInt32:
                    case System.Data.DbType.UInt64:
                        col.Type = DomainDataType.Integer;
                        break;
                }

                cols.Add(col);
            }

            return this.Content(ControllersHelper.SerializeOkJson(this, cols), ControllersHelper.JsonArrayContentType);
        }

        /// <summary>
        /// Runs a SQL query against the bound connection, or the one from the CollectionName
        /// request value, with the given input parameters and validations. SetOutputParameters then
        /// rewrites outputParameters to match the result's columns before the result panel is
        /// built.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler]
        public ActionResult TestSqlQuery(DatabaseConnectionPropertiesModel connectionProperties, string query, IDictionary<string, string> inputParameters, IDictionary<string, string> outputParameters, DataSourceValidations dataSourceValidations)
        {
            DatabaseConnectionPropertiesModel connection = connectionProperties ?? (this.Get(ControllersHelper.CollectionName) != null
                ? ControllersHelper.Deserialize<DatabaseConnectionPropertiesModel>(this, ControllersHelper.CollectionName)
                : null);
            QueryResultModel queryResult = DBDataSourceActions.Instance.TestSqlQuery(query, connection.DecryptedConnectionString, connection.Provider, connection.Database, inputParameters, dataSourceValidations);

            SetOutputParameters(outputParameters, queryResult);

            var panel = new QueryResultPanel(queryResult, outputParameters);
            return this.PartialView(Views.Shared.JsonResult, panel);
        }

        /// <summary>
        /// Runs a CAML query against the connection's list. The online flag is taken from
        /// ParameterType, as in CamlQueryBuilder.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler]
        public ActionResult TestCamlQuery(SharePointBaseListConnectionPropertiesModel connectionProperties, string query, IDictionary<string, string> inputParameters, IDictionary<string, string> outputParameters)
        {
            SharePointBaseListConnectionPropertiesModel connection = connectionProperties ?? (this.Get(ControllersHelper.CollectionName) != null
                ? ControllersHelper.Deserialize<SharePointBaseListConnectionPropertiesModel>(this, ControllersHelper.CollectionName)
                : null);
            QueryResultModel queryResult = SharePointListDataSourceActions.Instance.TestCamlQuery(connection.SiteUrl, connection.UseNetworkCredentials, connection.UserName, connection.DecryptedPassword, connection.ListId, query, inputParameters, connection.ParameterType == TemplateParameterType.SharePointOnline);

            int i = 0;

            // The following steps, written inline, are the same as SetOutputParameters: copy the
            // posted map, clear it, then rekey it by the first row's column names.
            var parameters = new Dictionary<string, string>();
            foreach (var key in outputParameters)
            {
                if (!parameters.ContainsKey(key.Key))
                {
                    parameters.Add(key.Key, key.Value);
                }
                else
                {
                    parameters[key.Key] = key.Value;
                }
            }

            outputParameters.Clear();
            // Matching is by position: the n-th column of the first row takes the value stored
            // under the key n, or an empty string when there is none.
            foreach (var key in queryResult.Rows.Take(1).SelectMany(r => r))
            {
                var value = parameters == null || !parameters.ContainsKey(i.ToString()) ? string.Empty : parameters[i.ToString()];
                outputParameters.Add(key.Key, value);
                i++;
            }

            var panel = new QueryResultPanel(queryResult, outputParameters);
            return this.PartialView(Views.Shared.JsonResult, panel);
        }

        /// <summary>
        /// Lists the methods of the web service at the given Url, authenticating with the model's
        /// decrypted password, and returns them as JSON text.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler]
        public ContentResult LoadWebServiceMethods(WebServiceConnectionPropertiesModel connectionProperties)
        {
            QueryResultModel methods = WSDataSourceActions.Instance.LoadMethods(connectionProperties.Url, connectionProperties.UseNetworkCredentials, connectionProperties.UserName, connectionProperties.DecryptedPassword);

            return this.Content(ControllersHelper.SerializeOkJson(this, methods), ControllersHelper.JsonArrayContentType);
        }

        /// <summary>
        /// Returns, as JSON, the column names that WSDataSourceActions reports for the chosen
        /// method, using the same credentials as LoadWebServiceMethods.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler]
        public ActionResult WebServiceColumnMapping(WebServiceConnectionPropertiesModel connectionProperties, string method)
        {
            List<string> columns = WSDataSourceActions.Instance.ColumnMapping(connectionProperties.Url, connectionProperties.UseNetworkCredentials, connectionProperties.UserName, connectionProperties.DecryptedPassword, method);

            return this.Content(ControllersHelper.SerializeOkJson(this, columns), ControllersHelper.JsonArrayContentType);
        }

        /// <summary>
        /// Calls the web-service method with the posted parameter values and column mappings.
        /// SetOutputParameters then repositions the output parameters onto the result's columns.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler]
        public ActionResult TestWebServiceQuery(WebServiceConnectionPropertiesModel connectionProperties, object[] parametersValues, string method, List<PropertyToColumnMapping> columnMappings, IDictionary<string, string> outputParameters)
        {
            QueryResultModel resultQuery = WSDataSourceActions.Instance.TestWSQuery(connectionProperties.Url, connectionProperties.UseNetworkCredentials, connectionProperties.UserName, connectionProperties.DecryptedPassword, columnMappings, parametersValues, method);
            SetOutputParameters(outputParameters, resultQuery);

            var panel = new QueryResultPanel(resultQuery, outputParameters);
            return this.PartialView(Views.Shared.JsonResult, panel);
        }

        /// <summary>
        /// Calls a REST endpoint with the input object, HTTP method and headers, and a null
        /// columnMappings becomes an empty list. httpMethod must be a member name of HttpMethod;
        /// Enum.Parse is case-sensitive and throws ArgumentException otherwise. Output parameters
        /// are not posted here but built from the first result row.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler]
        public ActionResult TestRestWebServiceQuery(WebServiceConnectionPropertiesModel connectionProperties, string inputObject, string method, string httpMethod, List<PropertyToColumnMapping> columnMappings, List<Fennorix.DataSource.Configuration.HeaderModel> headers)
        {
            QueryResultModel resultQuery = RestWSDataSourceActions.Instance.TestRestWSQuery(connectionProperties.Url, connectionProperties.UseNetworkCredentials, connectionProperties.UserName, connectionProperties.DecryptedPassword, columnMappings ?? new List<PropertyToColumnMapping>(), inputObject, method, (HttpMethod)Enum.Parse(typeof(HttpMethod), httpMethod), headers);
            Dictionary<string, string> outputParameters = new Dictionary<string, string>();

            foreach (var col in resultQuery.Rows.Take(1).SelectMany(r => r))
            {
                // Only columns whose key contains fewer than three dots become output parameters,
                // each mapped to its own name. For example, "a.b.c" (two dots) is kept and
                // "a.b.c.d" (three) is dropped. An empty result gives an empty map.
                if (col.Key.Where(c => c == '.').Count() < 3)
                {
                    outputParameters.Add(col.Key, col.Key);
                }
            }

            var panel = new QueryResultPanel(resultQuery, outputParameters);
            return this.PartialView(Views.Shared.JsonResult, panel);
        }

        /// <summary>
        /// Rewrites outputParameters in place so its keys become the first result row's column
        /// names, keeping the posted choices by position. The posted map is keyed by column index
        /// as text ("0", "1" and so on). It is copied first because it is cleared before the row is
        /// read. Example: {"0":"Name","1":"Total"} with columns Id, Title, Amount becomes
        /// {Id:"Name", Title:"Total", Amount:""}. With no rows, the map ends empty.
        /// </summary>
        private static void SetOutputParameters(IDictionary<string, string> outputParameters, QueryResultModel queryResult)
        {
            int i = 0;

            var parameters = new Dictionary<string, string>();
            foreach (var key in outputParameters)
            {
                if (!parameters.ContainsKey(key.Key))
                {
                    parameters.Add(key.Key, key.Value);
                }
                else
                {
                    parameters[key.Key] = key.Value;
                }
            }

            // Clearing the caller's dictionary instead of returning a new one is what makes the
            // rewritten map visible to the panel built after this call.
            outputParameters.Clear();
            foreach (var key in queryResult.Rows.Take(1).SelectMany(r => r))
            {
                var value = parameters == null || !parameters.ContainsKey(i.ToString()) ? string.Empty : parameters[i.ToString()];
                outputParameters.Add(key.Key, value);
                i++;
            }
        }

        /// <summary>
        /// Passes the URL and credentials to WSDataSourceActions and returns the string it produces
        /// as JSON. The password is handed on as received, with no RSA decryption step like the one
        /// in the Test actions.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler]
        public ContentResult SetWebServiceUrl(string url, bool useNetworkCredentials, string userName, string userPassword)
        {
            string data = WSDataSourceActions.Instance.SetWebServiceUrl(url, useNetworkCredentials, userName, userPassword);
            return this.Content(ControllersHelper.SerializeOkJson(this, data), ControllersHelper.JsonArrayContentType);
        }

        /// <summary>
        /// Converts a database data-source config into connection properties, or returns null when
        /// the config has no connection string. The provider and database are copied only when
        /// non-empty.
        /// </summary>
        private DatabaseConnectionPropertiesModel GetConnectionProperties(DBDataSourceConfigModel model)
        {
            DatabaseConnectionPropertiesModel connectionProperties = null;
            if (!string.IsNullOrEmpty(model.ConnectionString))
            {
                connectionProperties = new DatabaseConnectionPropertiesModel();
                connectionProperties.ConnectionString = model.ConnectionString;

                if (!string.IsNullOrEmpty(model.ProviderInvariantName))
                {
                    connectionProperties.Provider = model.ProviderInvariantName;
                }

                if (!string.IsNullOrEmpty(model.DataBase))
                {
                    connectionProperties.Database = model.DataBase;
                }

                // The cast to the base type calls the static overload, which parses the connection
                // string to fill the server and credential fields.
                connectionProperties = GetConnectionProperties((ConnectionPropertiesBaseModel)connectionProperties);
            }

            return connectionProperties;
        }

        /// <summary>
        /// Returns null while ListId is Guid.Empty, as it is for a blank config. Otherwise ListId
        /// and the credentials flag are always copied, while site, user and password are copied
        /// only when non-empty, leaving the new model's defaults in place for empty ones.
        /// </summary>
        private SharePointListConnectionPropertiesModel GetSharePointConnectionProperties(SharePointListDataSourceConfigModel model)
        {
            SharePointListConnectionPropertiesModel connectionProperties = null;
            if (model.ListId != Guid.Empty)
            {
                connectionProperties = new SharePointListConnectionPropertiesModel();
                connectionProperties.ListId = model.ListId;
                connectionProperties.UseNetworkCredentials = model.UseNetworkCredentials;

                if (!string.IsNullOrEmpty(model.SiteUrl))
                {
                    connectionProperties.SiteUrl = model.SiteUrl;
                }

                if (!string.IsNullOrEmpty(model.UserName))
                {
                    connectionProperties.UserName = model.UserName;
                }

                if (!string.IsNullOrEmpty(model.Password))
                {
                    connectionProperties.Password = model.Password;
                }
            }
            return connectionProperties;
        }

        /// <summary>
        /// Follows the same rule as GetSharePointConnectionProperties. The online models carry no
        /// network-credentials flag, so only the list id, site, user and password are transferred.
        /// </summary>
        private SharePointOnlineListConnectionPropertiesModel GetSharePointOnlineConnectionProperties(SharePointOnlineListDataSourceConfigModel model)
        {
            SharePointOnlineListConnectionPropertiesModel connectionProperties = null;
            if (model.ListId != Guid.Empty)
            {
                connectionProperties = new SharePointOnlineListConnectionPropertiesModel();
                connectionProperties.ListId = model.ListId;

                if (!string.IsNullOrEmpty(model.SiteUrl))
                {
                    connectionProperties.SiteUrl = model.SiteUrl;
                }

                if (!string.IsNullOrEmpty(model.UserName))
                {
                    connectionProperties.UserName = model.UserName;
                }

                if (!string.IsNullOrEmpty(model.Password))
                {
                    connectionProperties.Password = model.Password;
                }
            }
            return connectionProperties;
        }

        /// <summary>
        /// Always returns an object: a blank one for a null model, otherwise one with all four
        /// fields copied as they are, empty values included.
        /// </summary>
        private WebServiceConnectionPropertiesModel GetWebServiceConnectionProperties(WSBaseDataSourceConfigModel model)
        {
            WebServiceConnectionPropertiesModel connectionProperties = new WebServiceConnectionPropertiesModel();
            if (model != null)
            {
                connectionProperties.Url = model.Url;
                connectionProperties.UseNetworkCredentials = model.UseNetworkCredentials;
                connectionProperties.UserName = model.UserName;
                connectionProperties.Password = model.Password;
            }

            return connectionProperties;
        }

        /// <summary>
        /// Returns null until the config has a Url. Once a Url exists, the credentials flag is
        /// always copied, and the user name and password only when non-empty. The model itself must
        /// not be null, since its Url is read at once.
        /// </summary>
        private WebServiceConnectionPropertiesModel GetRestWebServiceConnectionProperties(WSBaseDataSourceConfigModel model)
        {
            WebServiceConnectionPropertiesModel connectionProperties = null;
            if (!string.IsNullOrEmpty(model.Url))
            {
                connectionProperties = new WebServiceConnectionPropertiesModel();
                connectionProperties.Url = model.Url;
                connectionProperties.UseNetworkCredentials = model.UseNetworkCredentials;

                if (!string.IsNullOrEmpty(model.UserName))
                {
                    connectionProperties.UserName = model.UserName;
                }

                if (!string.IsNullOrEmpty(model.Password))
                {
                    connectionProperties.Password = model.Password;
                }
            }

            return connectionProperties;
        }
    }
}
