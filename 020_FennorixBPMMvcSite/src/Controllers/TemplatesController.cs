/*
 * Serves the JSON and partial views behind the panels of a template editor: data, data domains,
 * roles, custom forms, integrations, event handlers, worklets, validations, bots and parameters.
 * Most list sections pair a POST action, which echoes the posted rows (or an empty list) back with
 * the container id and read-only flag, with a GET overload that loads the rows from BackendActions
 * by package, template and version id. The properties actions take a posted element, overwrite a
 * few of its fields from the stored copy found by its id, and send it back. When model binding
 * reports errors, they throw ValueIsNullOrEmptyException instead. The data-domain value and
 * default-value actions rebuild their inputs from named JSON request fields through
 * ControllersHelper rather than from the bound parameters.
 */
using Fennorix.Bpmn.Utils;
using Fennorix.BPM.Mvc.Models;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Handlers;
using Fennorix.BPM.Mvc.Site.Helpers;
using Fennorix.BPM.Mvc.Site.ViewModels.Core;
using Fennorix.BPM.Mvc.Site.ViewModels.Panels;
using Fennorix.BusinessLayer.Models;
using Fennorix.Common;
using Qframework.Common.Resources;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Filters;
using Newtonsoft.Json;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Mvc;
using Newtonsoft.Json.Linq;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    public partial class TemplatesController : BPMController
    {
        #region Actions

        /// <summary>
        /// Displays the index page.
        /// </summary>
        /// <returns>Returns the view.</returns>
        public ActionResult Index()
        {
            // View() with no name renders the view named after the action, Index, from this
            // controller's view folder.
            return View();
        }

        #region Data
        /// <summary>
        /// Request validation is off, so posted rows whose text looks like markup reach the action
        /// instead of being rejected by ASP.NET before binding.
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateDataList(List<TemplateDataModel> list, Guid containerId, bool isReadOnly)
        {
            // Copies each row's nested Properties.Package.Template up to its top-level Template,
            // so the JSON row carries it directly; a row whose Properties or Package is null would
            // throw here. A null list is skipped and goes out as rows: null.
            if (list != null)
                list.ForEach(x => x.Template = x.Properties.Package.Template);
            // The reply has the same shape whichever value isReadOnly has; the flag and container
            // id are only echoed so the client can route the rows.
            if (isReadOnly)
                return Json(new { rows = list, container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);

            return Json(new { rows = list, container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// This GET overload shares its name with the POST above; MVC picks between them by the
        /// HTTP verb attributes.
        /// </summary>
        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateDataList(Guid? packageId, Guid? templateId, Guid? versionId, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The data of the template's working copy (else the package's) the ids name; a version's
            // data are its template's, as for the role list.
            // Written by Json.NET, as the data domain list is.
            var task = PackageActions.GetTemplateTemp(templateId ?? packageId.GetValueOrDefault(), cancellationToken);
            // The awaited result is a wrapper; only its Data part is sent.
            var entity = (await task).Data;
            // Json.NET writes dates in ISO 8601 form, whereas MVC's Json writes them as
            // \/Date(ms)\/, so clients see different date formats from the two kinds of list.
            return Content(JsonConvert.SerializeObject(entity), "application/json");
        }
        #endregion

        #region DataProperties
        /// <summary>
        /// Posted as the properties of one data element; request validation is off so its text may
        /// contain markup.
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateDataProperties(TemplateDataModel element, Guid containerId, bool? isReadOnly)
        {
            // IsValid covers every bound parameter, not only element, so a bad containerId or
            // isReadOnly also leads to the exception below.
            if (ModelState.IsValid)
            {
                // The reply wraps the element exactly as it was posted, with a value flag that is
                // always true on this path.
                var results = new
                {
                    element = element,
                    value = true
                };

                return Json(results, JsonRequestBehavior.AllowGet);
            }
            else
            {
                // Thrown rather than returned, so the client gets whatever reply the error
                // handling around this action produces for it.
                throw new Exception.ValueIsNullOrEmptyException();
            }
        }
        #endregion

        #region DataDomainValues
        /// <summary>
        /// Returns the values a data element can take from its domain's data source, written as an
        /// OK JSON envelope.
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        [JsonErrorHandler(false)]
        public ContentResult TemplateDataDomainValues(TemplateDataModel element, DataDomainModel domain, string value, Dictionary<string, TemplateDataModel> dependenciesValue)
        {
            // The bound element, domain and dependenciesValue parameters are replaced by Json.NET
            // reads of the named request fields "Element", "Domain" and "DependenciesValue".
            // TypeNameHandling.None ignores any $type hints, and DateParseHandling.DateTime turns
            // date-like strings into DateTime values.
            element = ControllersHelper.Deserialize<TemplateDataModel>(this, "Element", TypeNameHandling.None, DateParseHandling.DateTime);
            domain = ControllersHelper.Deserialize<DataDomainModel>(this, "Domain", TypeNameHandling.None, DateParseHandling.DateTime);
            dependenciesValue = ControllersHelper.Deserialize<Dictionary<string, TemplateDataModel>>(this, "DependenciesValue", TypeNameHandling.None, DateParseHandling.DateTime);

            // Runs on the freshly deserialized element and domain before the query, so the query
            // sees the domain as this helper leaves it.
            BPMPropertiesHelper.GetDataModel(element, domain);

            // The dependency values keyed by name go to the data-source query together with the
            // element's IsArray flag; a null element after deserialization throws at the IsArray
            // read.
            QueryResultModel queryResultModel = BackendActions.GetDomainDataSourceData(domain, dependenciesValue, 0, element.IsArray);
            // Serialized through ControllersHelper with an empty message, giving the same envelope
            // shape the client expects from other OK replies.
            return Content(ControllersHelper.SerializeOkJson(this, queryResultModel, string.Empty));
        }

        /// <summary>
        /// Renders the default-value editor for one data element as a partial view; instance
        /// defaults to 0 when the request omits it.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [JsonErrorHandler(false)]
        public ActionResult TemplateDataDefaultValue(TemplateDataModel element, DataDomainModel domain, string value, Dictionary<string, TemplateDataModel> dependenciesValue, int instance = 0)
        {
            // Same three Json.NET reads as in TemplateDataDomainValues, so both actions accept the
            // same request body.
            element = ControllersHelper.Deserialize<TemplateDataModel>(this, "Element", TypeNameHandling.None, DateParseHandling.DateTime);
            domain = ControllersHelper.Deserialize<DataDomainModel>(this, "Domain", TypeNameHandling.None, DateParseHandling.DateTime);
            dependenciesValue = ControllersHelper.Deserialize<Dictionary<string, TemplateDataModel>>(this, "DependenciesValue", TypeNameHandling.None, DateParseHandling.DateTime);
            // The panel model gets the instance number and the deserialized inputs; the view, not
            // this action, decides how they are shown.
            var model = new TemplateDataDefaultValuePanel(instance, element, domain, dependenciesValue);
            // PartialView() with no name renders the view named TemplateDataDefaultValue, without
            // a layout page.
            return PartialView(model);
        }
        #endregion

        #region DataDomainList

        /// <summary>
        /// Ignores any posted rows: it always answers with an empty data-domain list. Only the
        /// container id and read-only flag come from the request.
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateDataDomainList(Guid containerId, bool isReadOnly)
        {
            // Both branches send the same empty rows; isReadOnly is only echoed.
            if (isReadOnly)
                return Json(new { rows = new List<TemplateDataDomainModel>(), container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);
            else
                return Json(new { rows = new List<TemplateDataDomainModel>(), container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Absent ids become Guid.Empty through GetValueOrDefault, so a request with only
        /// templateId passes an empty package and version id to the backend.
        /// </summary>
        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateDataDomainList(Guid? packageId, Guid? templateId, Guid? versionId, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The cancellation token is not handed to this backend call.
            var task = BackendActions.GetPackageTemplateDataDomainsAsync(packageId.GetValueOrDefault(), templateId.GetValueOrDefault(), versionId.GetValueOrDefault());
            var entity = await task;
            // Written with Json.NET instead of MVC's Json, matching the data list's GET reply.
            return Content(JsonConvert.SerializeObject(entity), "application/json");
        }
        #endregion

        #region DataDomainProperties
        /// <summary>
        /// Request validation is off for the posted domain, whose text may contain markup.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateDataDomainProperties(DataDomainModel element, Guid containerId, bool? isReadOnly)
        {
            if (ModelState.IsValid)
            {
                // The lookup is awaited but its result is not used; the reply is the posted domain
                // as sent, written by Json.NET, which writes its DataType as the type's name (MVC's serializer refuses a Type).
                var task = BackendActions.FindTemplateDataDomainByIdAsync(element.Id);
                // Awaiting still surfaces any exception the lookup throws, which then aborts the
                // reply.
                await task;

                return Content(JsonConvert.SerializeObject(element), "application/json");
            }
            else
            {
                throw new Exception.ValueIsNullOrEmptyException();
            }
        }
        #endregion

        #region Roles
        /// <summary>
        /// Builds the role rows from the templates GetTemplatesAsync yields, not from anything
        /// posted.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler(false)]
        [ValidateInput(false)]
        public async Task<ActionResult> TemplateRoleList(Guid containerId, bool isReadOnly)
        {
            // Reading .Result waits on the task on the request thread before the panel is built;
            // the panel's Roles become the rows.
            var entity = new ViewModels.Panels.TemplateRoleListPanel(GetTemplatesAsync().Result);

            if (isReadOnly)
                return Json(new { rows = entity.Roles, container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);
            else
                return Json(new { rows = entity.Roles, container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// GET role list for a package, template and version, with absent ids sent as Guid.Empty.
        /// </summary>
        [HttpGet]
        [JsonErrorHandler(false)]
        [ValidateInput(false)]
        public async Task<ActionResult> TemplateRoleList(Guid? packageId, Guid? templateId, Guid? versionId, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Unlike the data list, this call passes all three ids to the backend separately.
            var task = BackendActions.GetPackageTemplateGroupsAsync(packageId.GetValueOrDefault(), templateId.GetValueOrDefault(), versionId.GetValueOrDefault());
            var entity = await task;

            // AllowGet is required here: without it MVC's JsonResult refuses to answer a GET
            // request and throws InvalidOperationException.
            return Json(entity, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region RoleProperties
        /// <summary>
        /// Returns the posted role with its member count filled in from the stored role.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateRoleProperties(TemplateRoleModel element, Guid containerId, bool? isReadOnly)
        {
            // Only when every parameter bound without errors is the stored role looked up.
            if (ModelState.IsValid)
            {
                // The id must name a stored role, since the result is read below without a null
                // check.
                var task = BackendActions.FindTemplateRoleByIdAsync(element.Id);
                var entity = await task;
                // Only MemberCount is taken from storage; every other field goes back as the
                // client posted it. For example, a role with three participant assignments returns
                // MemberCount 3.
                element.MemberCount = entity.ParticipantAssignmentCount;
                return Json(element, JsonRequestBehavior.AllowGet);
            }
            else
            {
                throw new Exception.ValueIsNullOrEmptyException();
            }
        }
        #endregion

        #region CustomForm
        /// <summary>
        /// Request validation stays on here, unlike most other POST actions in this controller, so
        /// markup-like text in the posted forms is rejected before binding.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateCustomFormList(List<TemplateCustomFormModel> list, Guid containerId, bool isReadOnly)
        {
            // Same flattening as the data list: each form's Template is copied up from
            // Properties.Package.Template.
            if (list != null)
                list.ForEach(x => x.Template = x.Properties.Package.Template);
            if (isReadOnly)
                return Json(new { rows = list, container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);
            else
                return Json(new { rows = list, container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// GET custom-form list; absent ids become Guid.Empty and the reply goes through MVC's Json
        /// serializer.
        /// </summary>
        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateCustomFormList(Guid? packageId, Guid? templateId, Guid? versionId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var task = BackendActions.GetPackageTemplateCustomFormsAsync(packageId.GetValueOrDefault(), templateId.GetValueOrDefault(), versionId.GetValueOrDefault());
            var entity = await task;
            return Json(entity, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region CustomFormProperties
        /// <summary>
        /// Posted form properties come back merged with the stored form's components and debug
        /// flag.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateCustomFormProperties(TemplateCustomFormModel element, Guid containerId, bool? isReadOnly)
        {
            if (ModelState.IsValid)
            {
                // The stored form is found by the posted Id and read directly, so the Id must name
                // an existing form.
                var task = BackendActions.FindTemplateCustomFormByIdAsync(element.Id);
                var entity = await task;
                // Components and IgnoreDebugInfo always come from storage, overriding whatever the
                // client posted for them; the other fields are kept as sent.
                element.Components = entity.Components;
                element.IgnoreDebugInfo = entity.IgnoreDebugInfo;
                return Json(element, JsonRequestBehavior.AllowGet);
            }
            else
            {
                throw new Exception.ValueIsNullOrEmptyException();
            }
        }
        #endregion

        #region Integration
        /// <summary>
        /// Integration rows are echoed back after flattening; request validation stays on for this
        /// action.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateIntegrationList(List<TemplateIntegrationModel> list, Guid containerId, bool isReadOnly)
        {
            // Sets each integration's Template from its nested package, as the data and
            // custom-form lists do.
            if (list != null)
                list.ForEach(x => x.Template = x.Properties.Package.Template);
            if (isReadOnly)
                return Json(new { rows = list, container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);
            else
                return Json(new { rows = list, container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// GET integration list by package, template and version id, each defaulting to Guid.Empty
        /// when absent.
        /// </summary>
        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateIntegrationList(Guid? packageId, Guid? templateId, Guid? versionId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var task = BackendActions.GetPackageTemplateIntegrationsAsync(packageId.GetValueOrDefault(), templateId.GetValueOrDefault(), versionId.GetValueOrDefault());
            var entity = await task;
            return Json(entity, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region IntegrationProperties
        /// <summary>
        /// Same merge as the custom-form properties, but against the stored integration with the
        /// posted Id.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateIntegrationProperties(TemplateIntegrationModel element, Guid containerId, bool? isReadOnly)
        {
            if (ModelState.IsValid)
            {
                var task = BackendActions.FindTemplateIntegrationByIdAsync(element.Id);
                var entity = await task;

                // The two stored fields replace the posted ones; everything else in the element is
                // returned unchanged.
                element.Components = entity.Components;
                element.IgnoreDebugInfo = entity.IgnoreDebugInfo;

                return Json(element, JsonRequestBehavior.AllowGet);
            }
            else
            {
                throw new Exception.ValueIsNullOrEmptyException();
            }
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// The posted list arrives as a string and is not parsed; the reply always carries an empty
        /// list of event handlers.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateEventHandlerList(string list, Guid containerId, bool isReadOnly)
        {
            // Both branches answer with the same empty rows and echo the flag.
            if (isReadOnly)
                return Json(new { rows = new List<TemplateEventHandlerModel>(), container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);
            else
                return Json(new { rows = new List<TemplateEventHandlerModel>(), container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// GET event-handler list; absent ids are sent to the backend as Guid.Empty.
        /// </summary>
        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateEventHandlerList(Guid? packageId, Guid? templateId, Guid? versionId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var task = BackendActions.GetPackageTemplateEventHandlersAsync(packageId.GetValueOrDefault(), templateId.GetValueOrDefault(), versionId.GetValueOrDefault());
            var entity = await task;
            return Json(entity, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region EventHandlerssProperties
        /// <summary>
        /// Merges the stored event handler's Components and IgnoreDebugInfo into the posted one
        /// before returning it.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler(false)]
        [ValidateInput(false)]
        public async Task<ActionResult> TemplateEventHandlerProperties(TemplateEventHandlerModel element, Guid containerId, bool? isReadOnly)
        {
            if (ModelState.IsValid)
            {
                // Looks the handler up by the posted Id; the result is dereferenced without a
                // check.
                var task = BackendActions.FindTemplateEventHandlerByIdAsync(element.Id);
                var entity = await task;

                element.Components = entity.Components;
                element.IgnoreDebugInfo = entity.IgnoreDebugInfo;
                return Json(element, JsonRequestBehavior.AllowGet);
            }
            else
            {
                throw new Exception.ValueIsNullOrEmptyException();
            }
        }
        #endregion

        #region Workets
        /// <summary>
        /// Like the event-handler list, the posted string is not read and the rows are always
        /// empty; request validation stays on.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateWorkletList(string list, Guid containerId, bool isReadOnly)
        {
            if (isReadOnly)
                return Json(new { rows = new List<TemplateWorkletModel>(), container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);
            else
                return Json(new { rows = new List<TemplateWorkletModel>(), container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// GET worklet list; absent ids become Guid.Empty before the backend call.
        /// </summary>
        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateWorkletList(Guid? packageId, Guid? templateId, Guid? versionId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var task = BackendActions.GetPackageTemplateWorkletsAsync(packageId.GetValueOrDefault(), templateId.GetValueOrDefault(), versionId.GetValueOrDefault());
            var entity = await task;
            return Json(entity, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region WorkletsProperties
        /// <summary>
        /// The only properties action with request validation explicitly on, so posted worklet text
        /// that looks like markup is rejected before the action runs.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler(false)]
        [ValidateInput(true)]
        public async Task<ActionResult> TemplateWorkletProperties(TemplateWorkletModel element, Guid containerId, bool? isReadOnly)
        {
            // On success, the stored worklet's Components and IgnoreDebugInfo replace the posted
            // values, as in the other properties actions.
            if (ModelState.IsValid)
            {
                var task = BackendActions.FindTemplateWorkletByIdAsync(element.Id);
                var entity = await task;

                element.Components = entity.Components;
                element.IgnoreDebugInfo = entity.IgnoreDebugInfo;
                return Json(element, JsonRequestBehavior.AllowGet);
            }
            else
            {
                throw new Exception.ValueIsNullOrEmptyException();
            }
        }
        #endregion

        #region Validations
        /// <summary>
        /// Validation rows are echoed as posted with no Template flattening; a null list is sent as
        /// rows: null.
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateValidationList(List<TemplateValidationModel> list, Guid containerId, bool isReadOnly)
        {
            // The flag only changes the echoed isReadOnly value, not the rows.
            if (isReadOnly)
                return Json(new { rows = list, container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);
            else
                return Json(new { rows = list, container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// GET validation list; absent ids become Guid.Empty.
        /// </summary>
        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateValidationList(Guid? packageId, Guid? templateId, Guid? versionId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var task = BackendActions.GetPackageTemplateValidationsAsync(packageId.GetValueOrDefault(), templateId.GetValueOrDefault(), versionId.GetValueOrDefault());
            var entity = await task;
            return Json(entity, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region ValidationsProperties
        /// <summary>
        /// Merges the stored validation's Components and IgnoreDebugInfo into the posted element,
        /// found by its Id.
        /// </summary>
        [ValidateInput(false)]
        [JsonErrorHandler(false)]
        [HttpPost]
        public async Task<ActionResult> TemplateValidationProperties(TemplateValidationModel element, Guid containerId, bool? isReadOnly)
        {
            if (ModelState.IsValid)
            {
                var task = BackendActions.FindTemplateValidationByIdAsync(element.Id);
                var entity = await task;

                element.Components = entity.Components;
                element.IgnoreDebugInfo = entity.IgnoreDebugInfo;
                return Json(element, JsonRequestBehavior.AllowGet);
            }
            else
            {
                throw new Exception.ValueIsNullOrEmptyException();
            }
        }
        #endregion

        #region Bots
        /// <summary>
        /// Bot rows are echoed exactly as posted, without flattening; request validation stays on
        /// here.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateBotList(List<BotModel> list, Guid containerId, bool isReadOnly)
        {
            // Same reply shape in both branches; a null list goes out as rows: null.
            if (isReadOnly)
                return Json(new { rows = list, container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);
            else
                return Json(new { rows = list, container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// GET bot list for the given package, template and version, with absent ids sent as
        /// Guid.Empty.
        /// </summary>
        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateBotList(Guid? packageId, Guid? templateId, Guid? versionId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var task = BackendActions.GetPackageTemplateBotsAsync(packageId.GetValueOrDefault(), templateId.GetValueOrDefault(), versionId.GetValueOrDefault());
            var entity = await task;
            return Json(entity, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region BotsProperties
        /// <summary>
        /// Looks up the stored bot with FindBotByIdAsync, not a template-scoped lookup, and copies
        /// its Components and IgnoreDebugInfo into the posted element.
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateBotProperties(BotModel element, Guid containerId, bool? isReadOnly)
        {
            if (ModelState.IsValid)
            {
                var task = BackendActions.FindBotByIdAsync(element.Id);
                var entity = await task;

                element.Components = entity.Components;
                element.IgnoreDebugInfo = entity.IgnoreDebugInfo;
                return Json(element, JsonRequestBehavior.AllowGet);
            }
            else
            {
                throw new Exception.ValueIsNullOrEmptyException();
            }
        }
        #endregion

        #region Parameters
        /// <summary>
        /// Takes no rows at all and always answers with an empty parameter list plus the echoed
        /// container id and flag.
        /// </summary>
        [HttpPost]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateParameterList(Guid containerId, bool isReadOnly)
        {
            // Both branches send the same empty list.
            if (isReadOnly)
                return Json(new { rows = new List<TemplateParameterModel>(), container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);
            else
                return Json(new { rows = new List<TemplateParameterModel>(), container = containerId, isReadOnly = isReadOnly }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// GET parameter list; absent ids become Guid.Empty, and the backend result is written by
        /// MVC's Json with AllowGet.
        /// </summary>
        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> TemplateParameterList(Guid? packageId, Guid? templateId, Guid? versionId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var task = BackendActions.GetPackageTemplateParametersAsync(packageId.GetValueOrDefault(), templateId.GetValueOrDefault(), versionId.GetValueOrDefault());
            var entity = await task;
            return Json(entity, JsonRequestBehavior.AllowGet);
        }
        #endregion
        #endregion
    }
}
