/*
 * Serves the MVC pages and JSON endpoints for workflow instances (flows). It covers starting
 * flows, showing and editing their forms, tracking their steps, administering flows and threads,
 * and answering tasks, including tasks reached by guests through a token and tasks answered from
 * email links. Every form-showing action follows one pattern: ask FlowActions for the configured
 * custom form, fall back to a default form from ModelHelper, then send MVC forms through
 * RedirectToCustomForm, which adds tenant and area route values, or send WebForms forms to the
 * configured WebForms site. Bulk actions take lists of items and answer with one OK envelope whose
 * Data holds a separate OK or Error entry per item. Tracking and detail screens are built here as
 * lists of dictionaries that carry HTML table fragments made with TagBuilder and string
 * concatenation. The guest two-factor step keeps an interim token in TempData under the token from
 * the link, and GuestTask2FA and RequestUpdatedToken share that key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Views;
using Fennorix.BusinessLayer.Models.Flows;
using Fennorix.Common;
using Fennorix.Common.Security;
using Fennorix.Mvc.Helpers;
using Fennorix.Mvc.Multitenancy;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.SessionManagement;
using Fennorix.Web.Mvc.Site.Configuration;
using Fennorix.Web.Mvc.Site.Filters;
using Fennorix.Web.Mvc.Site.Handlers;
using Fennorix.Web.Mvc.Site.Helpers;
using Fennorix.Web.Mvc.Site.ViewModels;

using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Web.Authentication;
using Qframework.Web.Authentication.Attributes;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.ExpressionTree;
using Qframework.Web.Mvc.SessionManagement;
using Qframework.WebStandard.Authentication.Multitenancy;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    /// <summary>
    /// This controller uses FlowActions, PackageActions, ViewActions and SessionManager but does
    /// not declare them. Its JSON responses are built as Content(...) over serialized text with the
    /// application/json type, not as JsonResult objects.
    /// </summary>
    public class FlowController : FennorixController
    {
        /// <summary>
        /// RedirectToCustomForm uses this controller name when a form names none.
        /// DisplayTaskAsGuest and GuestRespondEmailTask also use it to build their absolute return
        /// URLs.
        /// </summary>
        private const string DefaultCustomFormController = "Flow";
        /// <summary>
        /// This area is used when an area form names none, and for every non-area MVC form in
        /// RedirectToCustomForm.
        /// </summary>
        private const string DefaultCustomFormArea = "CustomForms";
        /// <summary>
        /// RedirectToCustomForm appends this to the action name of area forms when the session is a
        /// guest. For example, an action named Review becomes ReviewAsGuest.
        /// </summary>
        private const string GuestCustomFormActionPostfix = "AsGuest";

        /// <summary>
        /// Retrieves the templates that the user can start.
        /// </summary>
        /// <returns>
        /// The template select view.
        /// </returns>
        public async Task<ActionResult> TemplateSelect()
        {
            // The action does no filtering of its own. The view gets exactly the list GetTemplates
            // returns, including an empty list.
            var templateInfo = await PackageActions.GetTemplates();
            var model = new TemplateSelectVM { Templates = templateInfo };

            return View(model);
        }

        /// <summary>
        /// Starts a flow for the indicated template.
        /// </summary>
        /// <param name="templateId">The template id.</param>
        /// <param name="versionId">The version id.</param>
        /// <param name="useEmptyLayout">Whether to use the empty layout.</param>
        /// <returns>
        /// The start flow view or the custom form view (if exists).
        /// </returns>
        [System.Web.Mvc.HttpGet]
        [RequireRequestValue("templateId")]
        public async Task<ActionResult> Start(Guid templateId, Guid? versionId, bool? useEmptyLayout)
        {
            // Two GET actions share the name Start, and the attribute that differs between them is
            // RequireRequestValue: templateId here, flowId in the other. A missing or unpublished
            // template comes out of FlowActions as ObjectNotFoundException. The catch below turns
            // it into a FunctionalException with a user-facing resource message.
            try
            {
                // A null versionId is passed through unchanged. FlowActions decides which version
                // that selects.
                var startFlowForm = await FlowActions.GetStartFlowCustomFormAsync(templateId, versionId);

                // A null result means no start form is configured for the template. The built-in
                // StartFlow form is then used, and the code continues as if it had been
                // configured.
                if (startFlowForm == null)
                {
                    // Use default form
                    startFlowForm = ModelHelper.GetDefaultCustomForm("StartFlow");
                }

                // It can be MVC or WebForms
                if (startFlowForm.IsMvc)
                {
                    // Null values stay in the dictionary as keys. RedirectToCustomForm later calls
                    // Add for tenantId and area, so these keys must never include those names, or
                    // Add would throw ArgumentException on a duplicate key.
                    var arguments = new RouteValueDictionary
                    {
                        { "templateId", templateId },
                        { "versionId", versionId },
                        { "useEmptyLayout", useEmptyLayout },
                    };

                    // Start is only the fallback action name. An area form can name its own
                    // controller, action and area.
                    return RedirectToCustomForm(startFlowForm, arguments, "Start");
                }

                // Redirect to WebForms site
                return RedirectToWebFormsCustomForm(FlowActions.GetStartFlowWebForms(templateId, versionId));
            }
            catch (ObjectNotFoundException)
            {
                // The caught exception is not attached as the inner exception, so only the
                // resource message travels on.
                throw new FunctionalException(Properties.Resources.TheTemplateDoesNotExistOrHasNotBeenPublishedYet);
            }
        }

        /// <summary>
        /// Starts a flow for the indicated template as guest user, only if guests are allowed.
        /// </summary>
        /// <param name="templateId">The template id.</param>
        /// <param name="versionId">The version id.</param>
        /// <param name="useEmptyLayout">Whether to use the empty layout.</param>
        /// <returns>
        /// The start flow view or the custom form view (if exists).
        /// </returns>
        [System.Web.Mvc.HttpGet]
        [RequireRequestValue("templateId")]
        [GuestPolicy(GuestUserPolicy.TenantAware)]
        public async Task<ActionResult> StartAsGuest(Guid templateId, Guid? versionId, bool? useEmptyLayout)
        {
            // Unlike Start, this action renders the GuestError view with an error
            // JsonResultViewModel for not-found and functional failures instead of letting them
            // propagate. Exception types other than these two still propagate.
            try
            {
                var startFlowForm = await FlowActions.GetStartFlowCustomFormAsync(templateId, versionId);

                // Guests fall back to StartFlowAsGuest rather than StartFlow when the template has
                // no start form.
                if (startFlowForm == null)
                {
                    // Use default form
                    startFlowForm = ModelHelper.GetDefaultCustomForm("StartFlowAsGuest");
                }

                if (startFlowForm.IsMvc)
                {
                    var arguments = new RouteValueDictionary
                    {
                        { "templateId", templateId },
                        { "versionId", versionId },
                        { "useEmptyLayout", useEmptyLayout },
                    };

                    // StartAsGuest is the action when an area form names none.
                    // RedirectToCustomForm then also appends GuestCustomFormActionPostfix to
                    // area-form actions whenever the session is a guest.
                    return RedirectToCustomForm(startFlowForm, arguments, "StartAsGuest");
                }

                // The FunctionalException handler below catches this throw. A WebForms start form
                // therefore ends in the GuestError view with this message instead of a redirect.
                throw new FunctionalException(Properties.Resources.WebFormsAreNotSupportedForGuests);
            }
            catch (ObjectNotFoundException)
            {
                var jsonResult = new JsonResultViewModel { Result = JsonResultType.Error, Message = Properties.Resources.TheTemplateDoesNotExistOrHasNotBeenPublishedYet };

                return View("GuestError", jsonResult);
            }
            catch (FunctionalException functionalException)
            {
                // The message of any FunctionalException is shown as-is, including the WebForms
                // one thrown above.
                var jsonResult = new JsonResultViewModel { Result = JsonResultType.Error, Message = functionalException.Message };

                return View("GuestError", jsonResult);
            }
        }


        /// <summary>
        /// This endpoint reports, as a boolean in Data of an OK envelope, whether the start form
        /// for this template and version is MVC. The value comes from IsStartCustomFormMvcAsync,
        /// not from the GetStartFlowCustomFormAsync lookup that Start performs.
        /// </summary>
        [JsonErrorHandler]
        [System.Web.Mvc.HttpGet]
        [RequireRequestValue("templateId")]
        public async Task<ContentResult> IsStartCustomFormMvc(Guid templateId, Guid? versionId)
        {
            // Check if Start custom form is MVC or WebForms
            var isMvc = await FlowActions.IsStartCustomFormMvcAsync(templateId, versionId);

            // The serializer result is turned into text with ToString and returned as an
            // application/json ContentResult. The same shape is used by every Is...CustomFormMvc
            // action below.
            return Content(
                JsonHelper.SerializeObjectWithoutCamel(
                    new JsonResultViewModel
                        {
                            Result = JsonResultType.OK,
                            Data = isMvc
                        }).ToString(),
                "application/json");
        }

        /// <summary>
        /// Starts a start flow form to customize it.
        /// </summary>
        /// <param name="flowId">The flow id.</param>
        /// <param name="useEmptyLayout">Whether to use the empty layout.</param>
        /// <returns>
        /// The start flow view or the custom form view (if exists).
        /// </returns>
        [System.Web.Mvc.HttpGet]
        [RequireRequestValue("flowId")]
        public async Task<ActionResult> Start(Guid flowId, bool? useEmptyLayout)
        {
            // This overload takes the template and version from the stored flow rather than from
            // the request, so the start form is the one of the version the flow belongs to. It has
            // no try block, so a failure in GetFlowInfoAsync, such as an unknown flowId,
            // propagates unchanged.
            var flowInfo = await FlowActions.GetFlowInfoAsync(flowId);
            var startFlowForm = await FlowActions.GetStartFlowCustomFormAsync(flowInfo.TemplateId, flowInfo.VersionId);

            if (startFlowForm == null)
            {
                // Use default form
                startFlowForm = ModelHelper.GetDefaultCustomForm("StartFlow");
            }

            if (startFlowForm.IsMvc)
            {
                // Only the flow id and layout flag are forwarded. The template and version ids
                // found above are not added to the route values.
                var arguments = new RouteValueDictionary
                {
                    { "flowId", flowId },
                    { "useEmptyLayout", useEmptyLayout }
                };

                return RedirectToCustomForm(startFlowForm, arguments, "Start");
            }

            // The WebForms path is derived from the flow id alone, unlike the template-based
            // overload, which passes templateId and versionId.
            return RedirectToWebFormsCustomForm(FlowActions.GetStartFlowWebForms(flowId));
        }

        /// <summary>
        /// This is the flow-based counterpart of the template-based check above. It lets a client
        /// learn in advance which way the flow overload of Start will go.
        /// </summary>
        [JsonErrorHandler]
        [System.Web.Mvc.HttpGet]
        [RequireRequestValue("flowId")]
        public async Task<ContentResult> IsStartCustomFormMvc(Guid flowId)
        {
            // Check if Start custom form is MVC or WebForms
            var isMvc = await FlowActions.IsStartCustomFormMvcAsync(flowId);

            return Content(
                JsonHelper.SerializeObjectWithoutCamel(
                    new JsonResultViewModel
                        {
                            Result = JsonResultType.OK,
                            Data = isMvc
                        }).ToString(),
                "application/json");
        }

        /// <summary>
        /// The details.
        /// </summary>
        /// <param name="flowId">The flow id.</param>
        /// <returns>
        /// The details view.
        /// </returns>
        [System.Web.Mvc.HttpGet]
        public async Task<ActionResult> Details(Guid flowId)
        {
            // The flow info is shown as loaded. There is no custom-form lookup or redirect here.
            FlowModel model = await FlowActions.GetFlowInfoAsync(flowId);

            return View(model);
        }

        /// <summary>
        /// Displays the flow custom form if exists, to display inside the tracking page.
        /// </summary>
        /// <param name="flowId">The flow id.</param>
        /// <param name="useEmptyLayout">Whether to use the empty layout.</param>
        /// <returns>
        /// The flow view or the custom form view (if exists).
        /// </returns>
        [System.Web.Mvc.HttpGet]
        public async Task<ActionResult> Display(Guid flowId, bool? useEmptyLayout)
        {
            // Get Flow Form
            var flowForm = await FlowActions.GetFlowCustomFormAsync(flowId);

            // A flow with no display form configured falls back to the FlowForm default.
            if (flowForm == null)
            {
                // Use default form
                flowForm = ModelHelper.GetDefaultCustomForm("FlowForm");
            }

            // Display takes the same MVC or WebForms branch as Start, with Display as the fallback
            // action and the display path for WebForms.
            if (flowForm.IsMvc) // It can be MVC or WebForms
            {
                var arguments = new RouteValueDictionary
                {
                    { "flowId", flowId },
                    { "useEmptyLayout", useEmptyLayout }
                };

                return RedirectToCustomForm(flowForm, arguments, "Display");
            }

            // Redirect to WebForms site
            return RedirectToWebFormsCustomForm(FlowActions.GetDisplayFlowWebForms(flowId));
        }

        /// <summary>
        /// This reports whether the display form of this flow is MVC, as a boolean in Data of an OK
        /// envelope.
        /// </summary>
        [JsonErrorHandler]
        [System.Web.Mvc.HttpGet]
        public async Task<ContentResult> IsDisplayCustomFormMvc(Guid flowId)
        {
            // Check if Display custom form is MVC or WebForms
            var isMvc = await FlowActions.IsDisplayCustomFormMvcAsync(flowId);

            return Content(
                JsonHelper.SerializeObjectWithoutCamel(
                    new JsonResultViewModel
                        {
                            Result = JsonResultType.OK,
                            Data = isMvc
                        }).ToString(),
                "application/json");
        }

        /// <summary>
        /// The edit.
        /// </summary>
        /// <param name="flowId">The flow id.</param>
        /// <returns>
        /// The edit view.
        /// </returns>
        [System.Web.Mvc.HttpGet]
        public async Task<ActionResult> Edit(Guid flowId, bool? useEmptyLayout)
        {
            // Get Flow Edit Form
            var flowEditForm = await FlowActions.GetFlowEditCustomFormAsync(flowId);

            // Edit follows the same form-choice pattern, with FlowEditForm as the default form and
            // Edit as the fallback action.
            if (flowEditForm == null)
            {
                // Use default form
                flowEditForm = ModelHelper.GetDefaultCustomForm("FlowEditForm");
            }

            if (flowEditForm.IsMvc)
            {
                var arguments = new RouteValueDictionary
                {
                    { "flowId", flowId },
                    { "useEmptyLayout", useEmptyLayout }
                };

                return RedirectToCustomForm(flowEditForm, arguments, "Edit");
            }

            // Redirect to WebForms site
            return RedirectToWebFormsCustomForm(FlowActions.GetEditFlowWebForms(flowId));
        }

        /// <summary>
        /// This reports whether the edit form of this flow is MVC, using the same envelope as the
        /// other checks.
        /// </summary>
        [JsonErrorHandler]
        [System.Web.Mvc.HttpGet]
        public async Task<ContentResult> IsEditCustomFormMvc(Guid flowId)
        {
            // Check if Edit custom form is MVC or WebForms
            var isMvc = await FlowActions.IsEditCustomFormMvcAsync(flowId);

            return Content(
                JsonHelper.SerializeObjectWithoutCamel(
                    new JsonResultViewModel
                    {
                        Result = JsonResultType.OK,
                        Data = isMvc
                    }).ToString(),
                "application/json");
        }

        /// <summary>
        /// The pause flow .
        /// </summary>
        /// <param name="items">The items.</param>
        /// <returns>
        /// JSON response.
        /// </returns>
        [JsonErrorHandler]
        [System.Web.Mvc.HttpPost]
        public async Task<ContentResult> Pause(List<FlowSimpleModel> items)
        {
            // Each item is handled on its own: the admin check and the pause run per flow, and
            // every outcome becomes one entry in this list. A failure on one item does not stop
            // the items after it.
            List<JsonResultViewModel> result = new List<JsonResultViewModel>();

            foreach (FlowSimpleModel flow in items)
            {
                // Permission is the FennorixFlowsAdmin operation on the version of the stored
                // flow. The check sits outside the try block, so an exception from it, for example
                // for an unknown flow id, aborts the whole request and drops the results gathered
                // so far.
                if (await IsFlowsAdminAllowedAsync(flow.FlowId))
                {
                    try
                    {
                        // The pause is awaited before the next item starts, so items are processed
                        // strictly one after another in the order received.
                        await FlowActions.PauseFlow(flow.FlowId);

                        result.Add(new JsonResultViewModel { Result = JsonResultType.OK, Data = flow });
                    }
                    catch (FunctionalException ex)
                    {
                        // A functional error keeps its own message. Any other exception is
                        // reported with the generic AnErrorOcurred text instead of its message.
                        result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = flow, Message = ex.Message });
                    }
                    catch (Exception)
                    {
                        result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = flow, Message = Properties.Resources.AnErrorOcurred });
                    }
                }
                else
                {
                    // A denied item carries the UnathorizedMessageDetails text, formatted with the
                    // friendly name of the FennorixFlowsAdmin operation.
                    result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = flow, Message = string.Format(Properties.Resources.UnathorizedMessageDetails, PackageOperation.FennorixFlowsAdmin.GetFriendlyName(Fennorix.Common.Properties.Resources.ResourceManager)) });
                }
            }

            // The outer envelope is OK even when every item failed. Callers must read each entry
            // in Data, which also echoes back the submitted item, to learn that item's result.
            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Result = JsonResultType.OK, Data = result }).ToString(),
                    "application/json");
        }

        /// <summary>
        /// The delete flow.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <returns>
        /// The list of response.
        /// </returns>
        [JsonErrorHandler]
        [System.Web.Mvc.HttpPost]
        public async Task<ContentResult> Delete(List<FlowSimpleModel> items)
        {
            // Delete follows the same per-item pattern as Pause but calls DeleteFlow. The check,
            // the call and the recorded result happen for one flow before the next begins.
            List<JsonResultViewModel> result = new List<JsonResultViewModel>();

            foreach (FlowSimpleModel flow in items)
            {
                // The version used for the permission is loaded before the delete, so the check
                // runs against the flow as it stands before it is removed.
                if (await IsFlowsAdminAllowedAsync(flow.FlowId))
                {
                    try
                    {
                        await FlowActions.DeleteFlow(flow.FlowId);

                        result.Add(new JsonResultViewModel { Result = JsonResultType.OK, Data = flow });
                    }
                    catch (FunctionalException ex)
                    {
                        result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = flow, Message = ex.Message });
                    }
                    catch (Exception)
                    {
                        result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = flow, Message = Properties.Resources.AnErrorOcurred });
                    }
                }
                else
                {
                    result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = flow, Message = string.Format(Properties.Resources.UnathorizedMessageDetails, PackageOperation.FennorixFlowsAdmin.GetFriendlyName(Fennorix.Common.Properties.Resources.ResourceManager)) });
                }
            }

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Result = JsonResultType.OK, Data = result }).ToString(),
                    "application/json");
        }

        [JsonErrorHandler]
        [System.Web.Mvc.HttpPost]
        public async Task<ContentResult> Resume(List<FlowSimpleModel> items)
        {
            // Resume follows the same per-item pattern as Pause but calls ResumeFlow.
            List<JsonResultViewModel> result = new List<JsonResultViewModel>();

            foreach (FlowSimpleModel flow in items)
            {
                if (await IsFlowsAdminAllowedAsync(flow.FlowId))
                {
                    try
                    {
                        await FlowActions.ResumeFlow(flow.FlowId);

                        result.Add(new JsonResultViewModel { Result = JsonResultType.OK, Data = flow });
                    }
                    catch (FunctionalException ex)
                    {
                        result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = flow, Message = ex.Message });
                    }
                    catch (Exception)
                    {
                        result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = flow, Message = Properties.Resources.AnErrorOcurred });
                    }
                }
                else
                {
                    result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = flow, Message = PackageOperation.FennorixFlowsAdmin.GetFriendlyName(Fennorix.Common.Properties.Resources.ResourceManager) });
                }
            }

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Result = JsonResultType.OK, Data = result }).ToString(),
                    "application/json");
        }

        [JsonErrorHandler]
        [System.Web.Mvc.HttpPost]
        public async Task<ContentResult> Finalize(List<FlowSimpleModel> items)
        {
            // Finalize follows the same per-item pattern as Pause but calls FinalizeFlow.
            List<JsonResultViewModel> result = new List<JsonResultViewModel>();

            foreach (FlowSimpleModel flow in items)
            {
                if (await IsFlowsAdminAllowedAsync(flow.FlowId))
                {
                    try
                    {
                        await FlowActions.FinalizeFlow(flow.FlowId);

                        result.Add(new JsonResultViewModel { Result = JsonResultType.OK, Data = flow });
                    }
                    catch (FunctionalException ex)
                    {
                        result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = flow, Message = ex.Message });
                    }
                    catch (Exception)
                    {
                        result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = flow, Message = Properties.Resources.AnErrorOcurred });
                    }
                }
                else
                {
                    result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = flow, Message = string.Format(Properties.Resources.UnathorizedMessageDetails, PackageOperation.FennorixFlowsAdmin.GetFriendlyName(Fennorix.Common.Properties.Resources.ResourceManager)) });
                }
            }

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Result = JsonResultType.OK, Data = result }).ToString(),
                    "application/json");
        }

        [JsonErrorHandler]
        [System.Web.Mvc.HttpPost]
        public async Task<ContentResult> RetryExecution(List<FlowThreadModel> items)
        {
            // Each item names a thread within a flow. The permission is still checked on the
            // flow's version, and RetryExecution receives both the flow id and the thread id.
            List<JsonResultViewModel> result = new List<JsonResultViewModel>();

            foreach (FlowThreadModel flowThread in items)
            {
                if (await IsFlowsAdminAllowedAsync(flowThread.FlowId))
                {
                    try
                    {
                        await FlowActions.RetryExecution(flowThread.FlowId, flowThread.ThreadId);

                        result.Add(new JsonResultViewModel { Result = JsonResultType.OK, Data = flowThread });
                    }
                    catch (FunctionalException ex)
                    {
                        result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = flowThread, Message = ex.Message });
                    }
                    catch (Exception)
                    {
                        result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = flowThread, Message = Properties.Resources.AnErrorOcurred });
                    }
                }
                else
                {
                    result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = flowThread, Message = PackageOperation.FennorixFlowsAdmin.GetFriendlyName(Fennorix.Common.Properties.Resources.ResourceManager) });
                }
            }

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Result = JsonResultType.OK, Data = result }).ToString(),
                    "application/json");
        }

        [JsonErrorHandler]
        [System.Web.Mvc.HttpPost]
        public async Task<ContentResult> StepBackThread(List<FlowThreadModel> items)
        {
            // Step-back works on threads like RetryExecution: the permission is checked per flow,
            // and the call takes the flow and thread ids. The result is a per-item list in an OK
            // envelope.
            List<JsonResultViewModel> result = new List<JsonResultViewModel>();

            foreach (FlowThreadModel flowThread in items)
            {
                if (await IsFlowsAdminAllowedAsync(flowThread.FlowId))
                {
                    try
                    {
                        await FlowActions.StepBackThread(flowThread.FlowId, flowThread.ThreadId);

                        result.Add(new JsonResultViewModel { Result = JsonResultType.OK, Data = flowThread });
                    }
                    catch (FunctionalException ex)
                    {
                        result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = flowThread, Message = ex.Message });
                    }
                    catch (Exception)
                    {
                        result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = flowThread, Message = Properties.Resources.AnErrorOcurred });
                    }
                }
                else
                {
                    result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = flowThread, Message = PackageOperation.FennorixFlowsAdmin.GetFriendlyName(Fennorix.Common.Properties.Resources.ResourceManager) });
                }
            }

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Result = JsonResultType.OK, Data = result }).ToString(),
                    "application/json");
        }

        /// <summary>
        /// Whether the user administers flows of the flow's own version, as stored on the server.
        /// </summary>
        private async Task<bool> IsFlowsAdminAllowedAsync(Guid flowId)
        {
            // The helper first loads the flow to find its version, then asks whether
            // FennorixFlowsAdmin is allowed on that version, so the version comes from stored
            // data, not from the request. A batch of n items makes n flow lookups and n permission
            // checks. For example, 5 items make 10 awaited calls before counting the action calls
            // themselves.
            return await PackageActions.IsOperationAllowedAsync(PackageOperation.FennorixFlowsAdmin, (await FlowActions.GetFlowInfoAsync(flowId)).VersionId);
        }

        [JsonErrorHandler]
        [System.Web.Mvc.HttpPost]
        public async Task<ContentResult> StepBackThreadsToStep(Guid flowId, Guid stepId)
        {
            // Unlike the batch actions, this works on a single flow and step. Its Data includes
            // the refreshed tracking table, so the result reflects the step-back just performed.
            var result = new JsonResultViewModel();

            // The flow is loaded directly here instead of through IsFlowsAdminAllowedAsync. The
            // version checked is the same one that helper would use.
            var info = await FlowActions.GetFlowInfoAsync(flowId);

            if (await PackageActions.IsOperationAllowedAsync(PackageOperation.FennorixFlowsAdmin, info.VersionId))
            {
                try
                {
                    await FlowActions.StepBackThreadsToStep(flowId, stepId);

                    // GetStepsDataTable reloads the flow info, template steps and flow steps after
                    // the step-back, so the table shows the new state. Its links are built with
                    // useEmptyLayout false.
                    result = new JsonResultViewModel { Result = JsonResultType.OK, Data = await GetStepsDataTable(flowId, false) };
                }
                catch (FunctionalException ex)
                {
                    // On failure the steps are still reloaded, so the error message comes with the
                    // flow's current tracking data. An exception thrown by that reload inside this
                    // catch is not caught here.
                    result = new JsonResultViewModel
                    {
                        Result = JsonResultType.Error,
                        Message = ex.Message,
                        Data = await GetStepsDataTable(flowId, false)
                    };
                }
                catch (Exception)
                {
                    result = new JsonResultViewModel
                    {
                        Result = JsonResultType.Error,
                        Message = Properties.Resources.AnErrorOcurred,
                        Data = await GetStepsDataTable(flowId, false)
                    };
                }
            }
            else
            {
                // A denied request carries only the operation's friendly name as Message and no
                // steps data. GetStepsDataTable is not called in this branch.
                result = new JsonResultViewModel
                {
                    Result = JsonResultType.Error,
                    Message = PackageOperation.FennorixFlowsAdmin.GetFriendlyName(Fennorix.Common.Properties.Resources.ResourceManager)
                };
            }

            // Creating the ContentResult
            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Result = JsonResultType.OK, Data = result }).ToString(),
                    "application/json");
        }

        /// <summary>
        /// The action display.
        /// </summary>
        /// <param name="flowId">The flow id.</param>
        /// <param name="taskId">The task id.</param>
        /// <param name="taskToId">The task to id.</param>
        /// <returns>
        /// The task details view.
        /// </returns>
        [System.Web.Mvc.HttpGet]
        public async Task<ActionResult> DisplayTask(Guid flowId, Guid taskId, Guid taskToId, bool? useEmptyLayout)
        {
            // Get Task Response Form
            var taskResponseForm = await FlowActions.GetTaskCustomFormAsync(flowId, taskId, taskToId);

            // When no task form is configured, the TaskResponse default form is used.
            if (taskResponseForm == null)
            {
                // Use default form
                taskResponseForm = ModelHelper.GetDefaultCustomForm("TaskResponse");
            }

            // The three ids together identify one addressee entry of one task in one flow, and all
            // of them are forwarded together with the layout flag.
            if (taskResponseForm.IsMvc)
            {
                var arguments = new RouteValueDictionary
                {
                    { "flowId", flowId },
                    { "taskId", taskId },
                    { "taskToId", taskToId },
                    { "useEmptyLayout", useEmptyLayout }
                };

                return RedirectToCustomForm(taskResponseForm, arguments, "DisplayTask");
            }

            // Redirect to WebForms site
            return RedirectToWebFormsCustomForm(FlowActions.GetTaskResponseWebForms(flowId, taskId, taskToId));
        }

        [System.Web.Mvc.HttpGet]
        [GuestPolicy(GuestUserPolicy.TenantAware)]
        public async Task<ActionResult> DisplayActionAsGuest(string token, Guid actionId, Guid actionToId)
        {
            // The action is marked as read before anything is shown, and outside
            // DisplayTaskAsGuest's try block, so an exception here is not turned into the
            // GuestError view. The action ids are used only for this marking; the display itself
            // depends on the token alone.
            await FlowActions.SetGuestActionToAsRead(token, actionId, actionToId);

            return await DisplayTaskAsGuest(token);
        }

        /// <summary>
        /// The task to do display as guest.
        /// </summary>
        /// <param name="token">The guest task token.</param>
        /// <returns>
        /// The task details view.
        /// </returns>
        [System.Web.Mvc.HttpGet]
        [GuestPolicy(GuestUserPolicy.TenantAware)]
        public async Task<ActionResult> DisplayTaskAsGuest(string token)
        {
            // The token is the only thing that identifies the guest's task here. When 2FA is
            // required, no form lookup happens yet: the guest is first sent to GuestTask2FA with a
            // URL that leads back to this action.
            try
            {
                if (await FlowActions.DoesGuestTaskRequire2FA(token))
                {
                    // Passing Request.Url.Scheme makes Url.Action produce an absolute URL. The
                    // tenant id is added explicitly so the return trip resolves the same tenant.
                    string action = Url.Action("DisplayTaskAsGuest", DefaultCustomFormController, new { token, TenantId = SessionManager.ResolveTenantId() }, Request.Url.Scheme);

                    return RedirectToAction("GuestTask2FA",
                                new
                                {
                                    token = token,
                                    returnUrl = action
                                });
                }

                // Get Task Response Form
                var taskResponseForm = await FlowActions.GetGuestTaskCustomForm(token);

                // The guest default form is TaskResponseAsGuest.
                if (taskResponseForm == null)
                {
                    // Use default form
                    taskResponseForm = ModelHelper.GetDefaultCustomForm("TaskResponseAsGuest");
                }

                // Guests are only served MVC forms. A WebForms form raises a FunctionalException,
                // which the catch below turns into the GuestError view.
                if (!taskResponseForm.IsMvc)
                {
                    throw new FunctionalException(Properties.Resources.WebFormsAreNotSupportedForGuests);
                }

                // Only the token is forwarded. RedirectToCustomForm adds tenantId when tenants are
                // not identified by base path, and adds the guest postfix for area forms.
                var arguments = new RouteValueDictionary { { "token", token } };

                return RedirectToCustomForm(taskResponseForm, arguments, "DisplayTaskAsGuest");
            }
            catch (FunctionalException functionalException)
            {
                string message = functionalException.Message;

                // For an ExpiredTokenException the exception text is replaced by a message asking
                // for a new link. Other functional errors keep their own message.
                if (functionalException is ExpiredTokenException)
                {
                    message = Properties.Resources.ExpiredLinkRequestAnother;
                }

                var jsonResult = new JsonResultViewModel { Result = JsonResultType.Error, Message = message };

                return View("GuestError", jsonResult);
            }
        }

        [System.Web.Mvc.HttpGet]
        [GuestPolicy(GuestUserPolicy.TenantAware)]
        public async Task<ActionResult> GuestTask2FA(Guest2FAViewModel model)
        {
            // OriginalToken keeps the token from the link, which is also the TempData key that
            // RequestUpdatedToken writes. That lets the POST remove the entry after Token has been
            // replaced by the interim token.
            model.OriginalToken = model.Token;

            // Peek reads the entry without marking it for deletion, so reloading this page keeps
            // the code-entry state until the POST removes the entry. A missing entry, or one that
            // is not a string, leaves the model as bound.
            var updatedToken = TempData.Peek(model.Token) as string;
            if (!string.IsNullOrEmpty(updatedToken))
            {
                model.Token = updatedToken;
                // When a code has already been requested for this link, the page opens in code
                // entry with a resend link instead of its initial state.
                model.State = VerificationState.CodeEntryWithResendLink;
            }

            return View(model);
        }

        [System.Web.Mvc.HttpGet]
        [GuestPolicy(GuestUserPolicy.TenantAware)]
        public async Task<ActionResult> RequestUpdatedToken(string token)
        {
            // RequestGuestTask2FA issues an updated token for the link's token. The verification
            // step then uses it in place of the original.
            var updatedToken = await FlowActions.RequestGuestTask2FA(token);
            // The updated token is stored under the link's token, so a later GET of GuestTask2FA
            // for the same link finds it and switches the model to it.
            TempData[token] = updatedToken;

            return Content(this.SerializeOkJson(updatedToken), "application/json");
        }

        [System.Web.Mvc.HttpPost]
        [GuestPolicy(GuestUserPolicy.TenantAware)]
        public async Task<ActionResult> GuestTask2FA(Guest2FAViewModel model, string hotp)
        {
            try
            {
                // Validation uses model.Token, which is the interim token once one has been
                // issued, and hotp, the code the guest typed.
                var validationResponse = await FlowActions.ValidateGuestTask2FA(model.Token, hotp);

                if (validationResponse.Success)
                {
                    // A successful check clears the TempData entry through OriginalToken, which
                    // must come back with the posted model. The client receives the token returned
                    // by the validation to continue with.
                    TempData.Remove(model.OriginalToken);

                    return Content(this.SerializeOkJson(validationResponse.UpdatedToken), "application/json");
                }

                // A wrong code returns ValidationError.Invalid and leaves the TempData entry in
                // place, so the guest can try again against the same interim token.
                var jsonResult = new JsonResultWith2FAErrorViewModel { Result = JsonResultType.Error, ValidationError = ValidationError.Invalid };

                return Content(JsonHelper.SerializeObjectWithoutCamel(jsonResult).ToString(), "application/json");
            }
            catch (ExpiredTokenException)
            {
                // An expired token also clears the entry, but reports ValidationError.Expired, so
                // the client can tell a stale token from a wrong code. Other exception types are
                // not caught in this action.
                TempData.Remove(model.OriginalToken);

                var jsonResult = new JsonResultWith2FAErrorViewModel { Result = JsonResultType.Error, ValidationError = ValidationError.Expired };

                return Content(JsonHelper.SerializeObjectWithoutCamel(jsonResult).ToString(), "application/json");
            }
        }

        [System.Web.Mvc.HttpGet]
        [GuestPolicy(GuestUserPolicy.TenantAware)]
        public async Task<ActionResult> ResendGuestTask2FA(string token)
        {
            // This sends the guest back to the GET form with only the link's token. Any TempData
            // entry for that token is left as it is.
            return RedirectToAction("GuestTask2FA", new { token });
        }

        /// <summary>
        /// The task response is mvc.
        /// </summary>
        /// <param name="flowId">The flow id.</param>
        /// <param name="taskId">The task id.</param>
        /// <param name="taskToId">The task to id.</param>
        /// <returns>
        /// True if the task to response form is Mvc.
        /// </returns>
        [JsonErrorHandler]
        [System.Web.Mvc.HttpGet]
        public async Task<ContentResult> IsDisplayTaskCustomFormMvc(Guid flowId, Guid taskId, Guid? taskToId)
        {
            // A missing taskToId is passed on as Guid.Empty, because the FlowActions call takes a
            // non-nullable Guid.
            Guid receipt = taskToId == null ? Guid.Empty : taskToId.Value;

            bool isMvc = await FlowActions.IsDisplayTaskCustomFormMvcAsync(flowId, taskId, receipt);

            return Content(
                JsonHelper.SerializeObjectWithoutCamel(
                    new JsonResultViewModel
                        {
                            Result = JsonResultType.OK,
                            Data = isMvc
                        }).ToString(),
                "application/json");
        }

        /// <summary>
        /// The delegate task.
        /// </summary>
        /// <param name="flowId">The flow id.</param>
        /// <param name="taskId">The task id.</param>
        /// <param name="taskToId">The task to id.</param>
        /// <returns>
        /// The view.
        /// </returns>
        [System.Web.Mvc.HttpGet]
        public async Task<ActionResult> DelegateTask(Guid flowId, Guid taskId, string taskToId)
        {
            // Get task to
            Guid taskTo = string.IsNullOrEmpty(taskToId) ? Guid.Empty : Guid.Parse(taskToId);

            // taskTo was parsed just above. A null or empty string gives Guid.Empty, and a
            // non-empty value that is not a GUID makes Guid.Parse throw FormatException before
            // this lookup.
            FlowStepModel flowStep = await FlowActions.GetFlowStep(flowId, taskId);

            // The flag comes from the step's addressee list and is stored in the model next to the
            // step subject.
            bool onlyExternalAddressees = FlowActions.FlowStepHasOnlyExternalAddressees(flowStep.FlowStepTos);

            var model = new DelegateTaskModel
            {
                FlowId = flowId,
                TaskId = taskId,
                TaskToId = taskTo,
                Subject = flowStep.Subject,
                OnlyExternalAddressees = onlyExternalAddressees
            };

            return View(model);
        }

        [JsonErrorHandler]
        [System.Web.Mvc.HttpPost]
        public async Task<ContentResult> ResendMail(List<SendNotificationModel> items)
        {
            // ResendMail sends a Notify notification for each item. As in the admin batches, each
            // item gets its own OK or Error entry, and the envelope is always OK.
            var result = new List<JsonResultViewModel>();
            
            foreach (SendNotificationModel notification in items)
            {
                try
                {
                    // The subject sent is the TaskToSubject carried by the posted item. This
                    // action does not reload it.
                    await FlowActions.SendTaskNotification(ActionType.Notify, notification.FlowId, notification.TaskId, notification.TaskToId, notification.TaskToSubject);

                    result.Add(new JsonResultViewModel { Result = JsonResultType.OK, Data = notification });
                }
                catch (FunctionalException ex)
                {
                    result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = notification, Message = ex.Message });
                }
                catch (Exception)
                {
                    result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = notification, Message = Properties.Resources.AnErrorOcurred });
                }
            }

            return Content(
                JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Result = JsonResultType.OK, Data = result }).ToString(),
                "application/json");
        }

        [JsonErrorHandler]
        [System.Web.Mvc.HttpPost]
        public async Task<ContentResult> SendAlert(List<SendNotificationModel> items)
        {
            // SendAlert runs the same loop as ResendMail with ActionType.Inform.
            var result = new List<JsonResultViewModel>();

            foreach (SendNotificationModel notification in items)
            {
                try
                {
                    await FlowActions.SendTaskNotification(ActionType.Inform, notification.FlowId, notification.TaskId, notification.TaskToId, notification.TaskToSubject);

                    result.Add(new JsonResultViewModel { Result = JsonResultType.OK, Data = notification });
                }
                catch (FunctionalException ex)
                {
                    result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = notification, Message = ex.Message });
                }
                catch (Exception)
                {
                    result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = notification, Message = Properties.Resources.AnErrorOcurred });
                }
            }
            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Result = JsonResultType.OK, Data = result }).ToString(),
                    "application/json");
        }

        [JsonErrorHandler]
        [System.Web.Mvc.HttpPost]
        public async Task<ContentResult> SendReminder(List<SendNotificationModel> items)
        {
            // SendReminder runs the same loop as ResendMail with ActionType.Remind.
            var result = new List<JsonResultViewModel>();

            foreach (SendNotificationModel notification in items)
            {
                try
                {
                    await FlowActions.SendTaskNotification(ActionType.Remind, notification.FlowId, notification.TaskId, notification.TaskToId, notification.TaskToSubject);

                    result.Add(new JsonResultViewModel { Result = JsonResultType.OK, Data = notification });
                }
                catch (FunctionalException ex)
                {
                    result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = notification, Message = ex.Message });
                }
                catch (Exception)
                {
                    result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = notification, Message = Properties.Resources.AnErrorOcurred });
                }
            }

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Result = JsonResultType.OK, Data = result }).ToString(),
                    "application/json");
        }

        /// <summary>
        /// The delegate task.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>
        /// The view.
        /// </returns>
        [System.Web.Mvc.HttpPost]
        public async Task<ActionResult> DelegateTask(DelegateTaskModel model)
        {
            // On success, TempData carries the message across the redirect to TaskView. On
            // failure, the same keys are set and the form is shown again with the posted model.
            try
            {
                // The ids, subject, roles and members all come from the posted model, so the
                // delegation targets whatever the form sent back.
                await FlowActions.DelegateTask(model.FlowId, model.TaskId, model.TaskToId, model.Subject, model.DelegateRoles, model.Members);

                TempData["TypeMsg"] = "success";
                TempData["Msg"] = Properties.Resources.YouHaveDelegatedCorrectly;

                // Url.Action without a controller name resolves within the current controller, so
                // the redirect goes to TaskView of this controller for the flow and task.
                return Redirect(Url.Action("TaskView", new { flowId = model.FlowId, taskId = model.TaskId }));
            }
            catch (FunctionalException ex)
            {
                TempData["TypeMsg"] = "error";
                TempData["Msg"] = ex.Message;
            }
            catch
            {
                TempData["TypeMsg"] = "error";
                TempData["Msg"] = Properties.Resources.AnErrorOcurred;
            }

            // Both catch blocks fall through to here. TempData written earlier in this request can
            // also be read by the view being rendered.
            return View(model);
        }

        /// <summary>
        /// Returns the flow all data view.
        /// </summary>
        /// <param name="flowId">The flowId.</param>
        /// <returns>
        /// The view.
        /// </returns>
        [System.Web.Mvc.HttpGet]
        public async Task<ActionResult> DisplayAllData(Guid flowId, bool? useEmptyLayout)
        {
            // The whole flow model for this view comes from a single GetFlowAllData call.
            FlowModel flowData = await FlowActions.GetFlowAllData(flowId);

            return View(flowData);
        }

        /// <summary>
        /// Returns the flow history view.
        /// </summary>
        /// <param name="flowId">The flowId.</param>
        /// <returns>
        /// The view.
        /// </returns>
        [System.Web.Mvc.HttpGet]
        public async Task<ActionResult> DisplayHistory(Guid flowId, bool? useEmptyLayout)
        {
            // The history comes from one call, and the identifying fields from a second call to
            // GetFlowInfoAsync.
            var model = new FlowLogViewModel { FlowLogModel = await FlowActions.GetFlowHistory(flowId) };

            FlowModel flow = await FlowActions.GetFlowInfoAsync(flowId);
            model.FlowId = flow.FlowId;
            model.VersionId = flow.VersionId;
            model.FlowCorrelativeId = flow.FlowCorrelativeId;

            return View(model);
        }

        /// <summary>
        /// Returns the threads view.
        /// </summary>
        /// <param name="flowId">The flowId.</param>
        /// <returns>
        /// The view.
        /// </returns>
        [System.Web.Mvc.HttpGet]
        public async Task<ActionResult> DisplayThreads(Guid flowId, bool? useEmptyLayout)
        {
            var model = new FlowThreadsModel();

            FlowModel flow = await FlowActions.GetFlowInfoAsync(flowId);

            // The admin permission is decided once here for the flow's version and handed to the
            // view. The batch thread actions check it again on the server for each item.
            model.IsManageFlowsAllowed = await PackageActions.IsOperationAllowedAsync(PackageOperation.FennorixFlowsAdmin, flow.VersionId);

            model.FlowId = flow.FlowId;
            model.VersionId = flow.VersionId;
            model.FlowCorrelativeId = flow.FlowCorrelativeId;

            return View(model);
        }

        [JsonErrorHandler]
        [System.Web.Mvc.HttpGet]
        public async Task<ContentResult> GetFlowThreads(Guid flowId, Guid versionId)
        {
            // The threads are materialized into a list so that its Count can serve as Total before
            // being projected into dictionaries.
            List<FlowThreadModel> result = (await FlowActions.GetFlowThreads(flowId, versionId)).ToList();
            // In reflection terms, the flags given to AsDictionary select public instance members
            // declared on the object's own type, leaving out inherited ones.
            List<Dictionary<string, object>> resultList = result.Select(flowThread => (Dictionary<string, object>)flowThread.AsDictionary(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public)).ToList();

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new TableDataListResult { Total = result.Count, Rows = resultList, Result = JsonResultType.OK }).ToString(),
                    "application/json");
        }

        [JsonErrorHandler]
        [System.Web.Mvc.HttpPost]
        public async Task<ContentResult> GetFlowThreadIfStep(Guid flowId, Guid versionId, Guid stepId)
        {
            // All threads of the flow are loaded and filtered in memory. Data holds the first
            // thread whose FlowStep has the given step id, or null when none matches.
            List<FlowThreadModel> result = (await FlowActions.GetFlowThreads(flowId, versionId)).ToList();
            FlowThreadModel item = result.FirstOrDefault(c => c.FlowStep.FlowStepId == stepId);

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Data = item, Result = JsonResultType.OK }).ToString(),
                    "application/json");
        }

        /// <summary>
        /// The display tracking.
        /// </summary>
        /// <param name="flowId">The flowId.</param>
        /// <param name="flowStageId">The flowStageId.</param>
        /// <param name="flowStageToId">The flowStageToId.</param>
        /// <returns>
        /// The view.
        /// </returns>
        [System.Web.Mvc.HttpGet]
        public async Task<ActionResult> DisplayTracking(Guid flowId, Guid? flowStageId, Guid? flowStageToId, bool? isOnTimeStageAlert, bool? useEmptyLayout)
        {
            // A stage alert is marked as read only when the stage id, the stage-to id and the
            // alert kind are all present. With any of them missing, the page only shows tracking.
            if (flowStageId.HasValue && flowStageToId.HasValue && isOnTimeStageAlert.HasValue)
            {
                await FlowActions.SetStageAlertAsRead(flowId, flowStageId.Value, flowStageToId.Value, isOnTimeStageAlert.Value);
            }

            // A missing useEmptyLayout counts as false for the links built into the steps table.
            FlowTrackingViewModel model = await GetStepsDataTable(flowId, useEmptyLayout ?? false);

            return View(model);
        }

        /// <summary>
        /// The display graph.
        /// </summary>
        /// <param name="request">The graph request with the flow, template and step identifiers.</param>
        /// <param name="showOldGraph">Whether to show the image graph instead of the BPMN graph.</param>
        /// <returns>
        /// The view.
        /// </returns>
        [System.Web.Mvc.HttpGet]
        public async Task<ActionResult> DisplayGraph(DisplayGraphRequest request, bool showOldGraph = false)
        {
            // If the template id, version id or correlative id is missing or empty, all three are
            // reloaded from the stored flow, replacing any that were given.
            // FlowCorrelativeId.Value throws if the stored flow has no correlative id.
            if (request.templateId == null || request.templateId == Guid.Empty || request.templateVersionId == null || request.templateVersionId == Guid.Empty || string.IsNullOrEmpty(request.flowCorrelativeId))
            {
                FlowModel flow = await FlowActions.GetFlowInfoAsync(request.flowId);
                request.templateId = flow.TemplateId;
                request.templateVersionId = flow.VersionId;
                request.flowCorrelativeId = flow.FlowCorrelativeId.Value;
            }

            // A worklet id is derived only when none was given: from the parent flow step when
            // present, otherwise from the step. With neither, it stays null.
            if (request.workletId == null)
            {
                if (request.parentFlowStepId != null)
                {
                    request.workletId = GraphHelper.GetWorkletIdFromReferencedWorklet((Guid)request.parentFlowStepId);
                }
                else if (request.stepId != null)
                {
                    request.workletId = GraphHelper.GetWorkletIdFromParentWorklet((Guid)request.stepId);
                }
            }

            // The map of step custom forms keyed by Guid is loaded once and passed to whichever
            // graph variant is built.
            Dictionary<Guid, string> stepCustomForms = ModelHelper.GetStepCustomForms("urlFlow");

            // A BPMN version gets the interactive graph unless showOldGraph asks for the image. A
            // version that is not BPMN always gets the image graph with map areas.
            if (await PackageActions.IsBpmn(request.templateVersionId.Value) && !showOldGraph)
            {
                // Flow steps are narrowed to a container step when one is set. DisplayWorkletGraph
                // uses this to draw a worklet's contents.
                var flowSteps = await FlowActions.GetFlowSteps(request.flowId, containerStepId: request.containerStepId);
                var templateVersion = await PackageActions.GetTemplateVersionGraphInfoWithFlowNames(request.templateId.Value, request.templateVersionId.Value, flowSteps, request.containerStepId);
                var model = new BpmnGraphModel
                {
                    FlowId = request.flowId,
                    VersionId = request.templateVersionId.Value,
                    FlowCorrelativeId = request.flowCorrelativeId,
                    FlowSteps = flowSteps,
                    TemplateVersion = templateVersion,
                    StepDetails = request.stepName,
                    StepsCustomForms = stepCustomForms,
                    StepsInError = await GraphHelper.GetStepsInError(request.flowId)
                };

                return View("DisplayBpmnGraph", model);
            }
            else
            {
                // The optional parameters below are appended with '&', which assumes the URL
                // produced here already has a query string from these route values.
                string urlImage = Url.Action("Draw", "Graph", new { flowImageType = ImageRequestType.FlowGraphImage, templateId = request.templateId, versionId = request.templateVersionId, flowId = request.flowId });

                if (request.containerStepId != null)
                {
                    urlImage += "&containerStepId=" + request.containerStepId;
                }

                if (request.workletId != null)
                {
                    urlImage += "&workletId=" + request.workletId;
                }

                if (request.parentFlowStepId != null)
                {
                    urlImage += "&parentFlowStepId=" + request.parentFlowStepId;
                }

                // filterByParentStepId is appended on every call, unlike the three optional values
                // above, which are appended only when not null.
                urlImage += "&filterByParentStepId=" + request.filterByParentStepId;

                // The map areas are computed from the same flow, template and version, narrowed by
                // the parent step, container and worklet, and linked with the custom-form map and
                // layout flag.
                var model = new GraphModel
                {
                    FlowId = request.flowId,
                    FlowCorrelativeId = request.flowCorrelativeId,
                    VersionId = request.templateVersionId.Value,
                    UrlImage = urlImage,
                    StepDetails = request.stepName,
                    MapAreas = await GraphHelper.GetFlowMapAreas(request.flowId, request.templateId.Value, request.templateVersionId.Value, request.parentFlowStepId, request.filterByParentStepId, request.containerStepId, request.workletId, stepCustomForms, request.useEmptyLayout)
                };

                return View(model);
            }
        }

        /// <summary>
        /// The display worklet graph.
        /// </summary>
        /// <param name="request">The graph request; its template step becomes the container step.</param>
        /// <returns>
        /// A redirection to the display graph action.
        /// </returns>
        [System.Web.Mvc.HttpGet]
        public ActionResult DisplayWorkletGraph(DisplayGraphRequest request)
        {
            // The template step becomes the container step, and the whole request object becomes
            // the route values of a redirect. The graph is then drawn through DisplayGraph's own
            // handling of those values.
            request.containerStepId = request.templateStepId;
            return RedirectToAction("DisplayGraph", request);
        }

        /// <summary>
        /// The flow step details.
        /// </summary>
        /// <param name="request">The request with the flow and step identifiers.</param>
        /// <returns>
        /// The view.
        /// </returns>
        [System.Web.Mvc.HttpGet]
        public async Task<ActionResult> FlowStepDetails(DisplayGraphRequest request)
        {
            // stepId must be present: .Value on a null stepId throws InvalidOperationException
            // before the model exists. The step and its history come from two separate calls.
            var model = new FlowStepDetailsModel
            {
                FlowId = request.flowId,
                TemplateId = request.templateId,
                TemplateVersionId = request.templateVersionId,
                FlowStep = await FlowActions.GetFlowStep(request.flowId, request.stepId.Value),
                FlowStepHistory = await FlowActions.GetFlowStepHistory(request.flowId, request.stepId.Value),
                UseEmptyLayout = request.useEmptyLayout
            };

            // Only the first addressee decides whether the DisplayTask links open in the same tab.
            // A step without addressees skips the call because && stops there, and gets false.
            bool isDisplayTaskCustomFormMvc = model.FlowStep.FlowStepTos.Count > 0 &&
                            await FlowActions.IsDisplayTaskCustomFormMvcAsync(model.FlowId, request.stepId.Value, model.FlowStep.FlowStepTos[0].Id);

            // Url.Action("DisplayTask") is the base path to which each addressee link appends its
            // query string. The detailed actions table is built from the same step.
            model.FlowStepsToTable = BuildStepsToTable(model.FlowStep, request.flowId, Url.Action("DisplayTask"), request.useEmptyLayout ?? false, isDisplayTaskCustomFormMvc);
            model.FlowStepActionsTable = BuildStepsActionsDetailsTable(model.FlowStep);

            // A step class with its own details view gets two extra pieces: the flow data as it
            // stood at this step, and a filled template step. The second needs templateId,
            // templateVersionId and templateStepId in the request, and .Value throws without them.
            // Other classes use the default view without this data.
            string viewName = ModelHelper.GetStepDetailsUrl(model.FlowStep.TemplateStep.TemplateStepClassId);
            if (!string.IsNullOrEmpty(viewName))
            {
                model.ItemModel = await FlowActions.GetFlowDataWhenStep(request.flowId, model.FlowStep.FlowStepId);

                await FlowActions.FillTemplateStep(model.FlowStep, request.templateId.Value, request.templateVersionId.Value, request.templateStepId.Value);

                return View(viewName, model);
            }

            return View(model);
        }

        /// <summary>
        /// The task view.
        /// </summary>
        /// <param name="flowId">The flow id.</param>
        /// <param name="taskId">The task id.</param>
        /// <returns>
        /// The view.
        /// </returns>
        [System.Web.Mvc.HttpGet]
        public async Task<ActionResult> TaskView(Guid flowId, Guid taskId)
        {
            // Two list definitions, one for task addressees and one for actions, are loaded and
            // both filtered to this flow and task for the view.
            var model = new TaskDetailsModel();

            // This functions are in order to build the serialized view for the tasks and the actions
            TaskViewModel taskView = (TaskViewModel)await ViewActions.GetView(new Guid("db62d762-465d-4d2e-89dc-e8824d06f0f7"), false);
            // Both GetView results are cast directly. A view object of another type makes the cast
            // throw InvalidCastException.
            ActionViewModel actionView = (ActionViewModel)await ViewActions.GetView(new Guid("f2403dda-962e-46a3-b89e-8cadb8ff137b"), false);

            // Only the task view's operator is set to And here. The action view keeps whatever
            // operator GetView returned.
            taskView.FilterConditions.Operator = FilterOperator.And;

            var conditionTasks = new FilterConditionModel { IdField = ListColumnType.WfFlowId.ToString(), Operator = ListFilterOperator.Equal };
            conditionTasks.Values.Add(flowId.ToString());
            taskView.FilterConditions.Conditions.Add(conditionTasks);
            // The same condition object is added to both views, so later changes to it would
            // affect both filters. The variable is then pointed at a new object rather than
            // changed, which keeps the first condition intact.
            actionView.FilterConditions.Conditions.Add(conditionTasks);

            conditionTasks = new FilterConditionModel { IdField = ListColumnType.WfTasTaskId.ToString(), Operator = ListFilterOperator.Equal };
            conditionTasks.Values.Add(taskId.ToString());
            taskView.FilterConditions.Conditions.Add(conditionTasks);
            actionView.FilterConditions.Conditions.Add(conditionTasks);

            model.TasksToViewModel = taskView;
            model.ActionsViewModel = actionView;

            return View("TaskView", model);
        }

        [System.Web.Mvc.HttpGet]
        public async Task<ActionResult> GoToMyTask(Guid flowId, Guid taskId, bool? useEmptyLayout)
        {
            // GoToMyTask uses the same task view as TaskView, filtered by flow, task and the
            // current user's id as accessing id. It tells whether this user has an addressee entry
            // to open.
            var packageListDefinition = (TaskViewModel)await ViewActions.GetView(new Guid("db62d762-465d-4d2e-89dc-e8824d06f0f7"), false);

            packageListDefinition.FilterConditions.Operator = FilterOperator.And;

            var flowFilter = new FilterConditionModel { IdField = ListColumnType.WfFlowId.ToString(), Operator = ListFilterOperator.Equal };
            flowFilter.Values.Add(flowId.ToString());
            packageListDefinition.FilterConditions.Conditions.Add(flowFilter);

            var taskFilter = new FilterConditionModel { IdField = ListColumnType.WfTasTaskId.ToString(), Operator = ListFilterOperator.Equal };
            taskFilter.Values.Add(taskId.ToString());
            packageListDefinition.FilterConditions.Conditions.Add(taskFilter);

            // Filter by accessedId
            var accessingIdFilter = new FilterConditionModel { IdField = ListColumnType.WfTasAccessingId.ToString(), Operator = ListFilterOperator.Equal };
            accessingIdFilter.Values.Add(SessionManager.SessionInformation.UserId.ToString());
            packageListDefinition.FilterConditions.Conditions.Add(accessingIdFilter);

            // The request asks for page 0 with one row, sorted by flow id ascending. Only whether
            // a row exists, and the first row itself, are used.
            PackageListRequest request = ViewsController.GetListRequest(packageListDefinition.PackageId, packageListDefinition, 0, 1, ListColumnType.WfFlowId.ToString(), "asc");

            var response = await PackageActions.GetPackageList(packageListDefinition.ListType, request);

            if (response.ListData.Rows.Count > 0)
            {
                // The task-to id is read from the first row as text and parsed. A null field
                // throws before the redirect.
                var taskToId = Guid.Parse(response.ListData.Rows[0].Field<object>(ListColumnType.WfTasTaskToId.ToString()).ToString());
                return RedirectToAction("DisplayTask", new { flowId, taskId, taskToId, useEmptyLayout });
            }

            // Without a matching row, the user goes to the TaskView overview of the task instead
            // of DisplayTask.
            return RedirectToAction("TaskView", new { flowId, taskId, useEmptyLayout });
        }

        /// <summary>
        /// Gets all the tasks of a flow to create the tasks data table.
        /// </summary>
        /// <param name="flowId">The flow id.</param>
        /// <returns>The flow tracking view model</returns>
        private async Task<FlowTrackingViewModel> GetStepsDataTable(Guid flowId, bool useEmptyLayout)
        {
            // This helper is shared by DisplayTracking and StepBackThreadsToStep. It loads the
            // flow info, the template steps of its version and all flow steps, builds the rows
            // through GetStepsDataList, and adds the admin permission for the version.
            FlowModel info = await FlowActions.GetFlowInfoAsync(flowId);
            List<TemplateStepModel> templateSteps = await PackageActions.GetTemplateSteps(info.TemplateId, info.VersionId);
            List<FlowStepModel> flowSteps = await FlowActions.GetFlowSteps(flowId);
            List<Dictionary<string, object>> resultList = await GetStepsDataList(info, flowSteps, templateSteps, useEmptyLayout);

            // ShowStages is true only when the flow has a current stage, that is, when
            // FlowCurrentStageId is not Guid.Empty.
            return
                new FlowTrackingViewModel
                {
                    FlowTracking = new TableData { Data = resultList },
                    FlowId = flowId,
                    VersionId = info.VersionId,
                    ShowStages = info.FlowCurrentStageId != Guid.Empty,
                    FlowCorrelativeId = info.FlowCorrelativeId,
                    IsManageFlowsAllowed = await PackageActions.IsOperationAllowedAsync(PackageOperation.FennorixFlowsAdmin, info.VersionId)
                };
        }

        /// <summary>
        /// The get stages data.
        /// </summary>
        /// <param name="flowId">The flow id.</param>
        /// <param name="stageId">The stage id.</param>
        /// <returns>
        /// The contents of the stages expressed by JSON.
        /// </returns>
        [JsonErrorHandler]
        [System.Web.Mvc.HttpGet]
        public async Task<ContentResult> GetStepsData(Guid flowId, Guid? stageId, bool? useEmptyLayout)
        {
            // This is the JSON form of the tracking rows, optionally narrowed to one stage. Total
            // is the number of steps returned, which equals the number of rows.
            FlowModel info = await FlowActions.GetFlowInfoAsync(flowId);
            List<TemplateStepModel> templateSteps = await PackageActions.GetTemplateSteps(info.TemplateId, info.VersionId);
            List<FlowStepModel> flowSteps = await FlowActions.GetFlowSteps(flowId, stageId);
            List<Dictionary<string, object>> resultList = await GetStepsDataList(info, flowSteps, templateSteps, useEmptyLayout.GetValueOrDefault());

            return
                Content(
                    JsonHelper.SerializeObject(new TableDataListResult { Total = flowSteps.Count, Rows = resultList, Result = JsonResultType.OK }).ToString(),
                    "application/json");
        }

        /// <summary>
        /// Builds one dictionary per flow step, in the order given. Name holds HTML from
        /// GenerateHyperLink and details holds HTML tables, while Description is encoded here
        /// before it is stored.
        /// </summary>
        private async Task<List<Dictionary<string, object>>> GetStepsDataList(FlowModel info, List<FlowStepModel> steps, List<TemplateStepModel> templateSteps, bool useEmptyLayout)
        {
            var resultList = new List<Dictionary<string, object>>();

            // The response page URL is computed once and reused for every addressee link in every
            // step.
            string responsePage = Url.Action("DisplayTask");

            foreach (FlowStepModel step in steps)
            {
                var item = new Dictionary<string, object>();

                // The step class drives both the link built for the name and the summary rule
                // below.
                TemplateStepClassResponse.TemplateClass stepClass = StepsDesigner.Instance.GetStepClass(step.TemplateStep.TemplateStepClassId);

                item.Add("Name", GenerateHyperLink(info, step, stepClass, useEmptyLayout));
                item.Add("Description", HttpUtility.HtmlEncode(step.FlowStepDescription));
                item.Add("TimeStarted", step.TimeStarted);
                item.Add("TimeFinished", step.TimeEnded);

                bool isRoot = true;

                // Find returns null when no template step matches. templateStep is only
                // dereferenced for start or end classes, because && stops when IsStart or IsEnd is
                // false.
                TemplateStepModel templateStep = templateSteps.Find(x => x.Id == step.TemplateStep.TemplateStepId);
                // A step is a summary row when it is a top-level start, a user-interactive step
                // that is not a start, a stage-bound step, or a top-level end. For example, a
                // start step whose template step has a parent is not a summary, so it becomes a
                // root row.
                bool isSummary = ((stepClass.IsStart && templateStep.ParentTemplateStepId == Guid.Empty)
                    || (stepClass.IsUserInteractive && !stepClass.IsStart)
                    || stepClass.IsStageBound
                    || (stepClass.IsEnd && templateStep.ParentTemplateStepId == Guid.Empty));

                item.Add("isSummary", isSummary);

                if (isSummary)
                {
                    isRoot = false;
                }

                // isRoot is always the opposite of isSummary.
                item.Add("isRoot", isRoot);
                item.Add("hasDetails", step.FlowStepTos.Count > 0);

                // Details exist only for steps with addressees, and actions are appended only in
                // that case. A step with actions but no addressees gets no details entry.
                if (step.FlowStepTos.Count > 0)
                {
                    // Each step with addressees costs one IsDisplayTaskCustomFormMvcAsync call.
                    // Only its first addressee is used to choose the link target for all of its
                    // addressees.
                    bool isCustomFormMvc = await FlowActions.IsDisplayTaskCustomFormMvcAsync(info.FlowId, step.Id, step.FlowStepTos[0].Id);

                    string itemContent = BuildStepsToTable(step, info.FlowId, responsePage, useEmptyLayout, isCustomFormMvc);

                    if (step.FlowStepActions.Count > 0)
                    {
                        itemContent += "<br/>";
                        itemContent += BuildStepsActionsTable(step);
                    }

                    item.Add("details", itemContent);
                }

                item.Add("FlowStepId", step.FlowStepId);
                item.Add("FlowId", info.FlowId);
                resultList.Add(item);
            }

            return resultList;
        }

        /// <summary>
        /// Builds the compact actions table under a tracking row: four localized headers, then the
        /// actions ordered by TimeFired.
        /// </summary>
        private string BuildStepsActionsTable(FlowStepModel step)
        {
            var heads = new[] { WebUtilities.GetTranslatedMessage("TimeFired"), WebUtilities.GetTranslatedMessage("ActionClass"), WebUtilities.GetTranslatedMessage("Addressee"), WebUtilities.GetTranslatedMessage("Read") };

            var table = new TagBuilder("table");
            table.AddCssClass("table table-responsive table-no-bordered detailsTable");
            table.InnerHtml += "<thead><tr>";

            foreach (string head in heads)
            {
                table.InnerHtml += "<th>" + head + "</th>";
            }

            table.InnerHtml += "</thead></tr>";
            table.InnerHtml += "<tbody>";

            IOrderedEnumerable<FlowStepActionModel> sortedActions = step.FlowStepActions
                .OrderBy(action => action.TimeFired);

            foreach (FlowStepActionModel action in sortedActions)
            {
                // An action with addressees produces one row per addressee, repeating its time and
                // class. An action without addressees still produces one row, with empty addressee
                // and read cells. For example, an action sent to 3 addressees gives 3 rows.
                bool anyFlowStepActionTo = action.FlowStepActionTos.Count() > 0;

                if (anyFlowStepActionTo)
                {
                    foreach (FlowStepActionToModel flowStepActionTo in action.FlowStepActionTos)
                    {
                        table.InnerHtml += "<tr>";
                        // Times are converted from system time to the user's time zone and printed
                        // with DateTime.ToString, not with the user localization format.
                        table.InnerHtml += "<td>" + LocalizeDateTimeZoneHelper.ConvertSystemTimeToUserTimeZone(action.TimeFired) + "</td>";
                        table.InnerHtml += "<td>" + action.ActionClass.GetFriendlyName(Fennorix.Common.Properties.Resources.ResourceManager) + "</td>";
                        table.InnerHtml += "<td>" + (HttpUtility.HtmlEncode(flowStepActionTo.GetAddresseeDisplayName())) + "</td>";
                        // The Read cell shows the converted time when one is set, and stays empty
                        // otherwise.
                        table.InnerHtml += "<td>" + (flowStepActionTo.Read != null ? LocalizeDateTimeZoneHelper.ConvertSystemTimeToUserTimeZone((DateTime)flowStepActionTo.Read).ToString() : string.Empty) + "</td>";

                        table.InnerHtml += "</tr>";
                    }
                }
                else
                {
                    table.InnerHtml += "<tr>";
                    table.InnerHtml += "<td>" + LocalizeDateTimeZoneHelper.ConvertSystemTimeToUserTimeZone(action.TimeFired) + "</td>";
                    table.InnerHtml += "<td>" + action.ActionClass.GetFriendlyName(Fennorix.Common.Properties.Resources.ResourceManager) + "</td>";
                    table.InnerHtml += "<td>" + (string.Empty) + "</td>";
                    table.InnerHtml += "<td>" + (string.Empty) + "</td>";
                    table.InnerHtml += "</tr>";
                }
            }

            table.InnerHtml += "</tbody>";

            return table.ToString();
        }

        /// <summary>
        /// The add e-mail response comment.
        /// </summary>
        /// <param name="flowId">The flow id.</param>
        /// <param name="flowStepId">The flow step id.</param>
        /// <param name="stepToId">The step to id.</param>
        /// <param name="key">The key.</param>
        /// <returns>
        /// The view.
        /// </returns>
        [System.Web.Mvc.HttpGet]
        public async Task<ActionResult> AddEmailResponseComment(Guid flowId, Guid flowStepId, Guid stepToId, string key)
        {
            // The task is loaded as rendered for this addressee, to find the text of the option
            // chosen by key and the subject shown on the comment form.
            TaskModel model = await FlowActions.GetTaskRenderInfoAsync(flowId, flowStepId, stepToId);

            // First throws InvalidOperationException when no option has this key, so an unknown
            // key fails before the view is built.
            string answer = model.TaskResponse.Options.Where(r => r.Value == key).First().Text;

            var viewModel = new AddCommentViewModel();
            viewModel.FlowId = flowId;
            viewModel.FlowStepId = flowStepId;
            viewModel.FlowStepToId = stepToId;
            viewModel.Key = key;
            viewModel.Response = answer;
            viewModel.Subject = model.TaskSubject.Value;

            return View(viewModel);
        }

        /// <summary>
        /// The add comment.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>
        /// The view.
        /// </returns>
        [System.Web.Mvc.HttpPost]
        public async Task<ActionResult> AddEmailResponseComment(AddCommentViewModel model)
        {
            // An invalid model shows the form again with its errors, and no response is sent.
            if (!ModelState.IsValid)
            {
                return View(model);
            }

            try
            {
                // The comment is carried by the same request type that RespondEmailTask sends
                // without one.
                var forward = new BusinessLayer.Messages.Flows.RespondEmailTaskRequest(model.FlowId, model.FlowStepId, model.FlowStepToId, model.Key, model.Comment);
                var result = await FlowActions.RespondEmailTask(forward);

                var viewModel = new EmailResponseViewModel { Message = result.ConfirmationMessageToUser, Response = result.ResponseText, Subject = result.Subject };

                return View("EmailResponseResult", viewModel);
            }
            catch (Exception ex)
            {
                // Any exception, functional or not, is shown with its own message in the
                // SimpleErrorResult view.
                return View("SimpleErrorResult", new JsonResultViewModel { Result = JsonResultType.Error, Message = ex.Message });
            }
        }

        /// <summary>
        /// The respond task from email.
        /// </summary>
        /// <param name="flowId">The flow id.</param>
        /// <param name="flowStepId">The flow step id.</param>
        /// <param name="stepToId">The step to id.</param>
        /// <param name="key">The key.</param>
        /// <returns>
        /// The view result.
        /// </returns>
        [System.Web.Mvc.HttpGet]
        public async Task<ActionResult> RespondEmailTask(Guid flowId, Guid flowStepId, Guid stepToId, string key, bool commentRequired)
        {
            // This action handles responses chosen from an email link. When a comment is required,
            // the response is deferred to the comment form with the same ids and key. Otherwise it
            // is sent at once.
            try
            {
                // Check if the response requires a comment
                if (commentRequired)
                {
                    return RedirectToAction("AddEmailResponseComment", new { flowId, flowStepId, stepToId, key });
                }

                var respondEmailTask = new BusinessLayer.Messages.Flows.RespondEmailTaskRequest(flowId, flowStepId, stepToId, key);
                var result = await FlowActions.RespondEmailTask(respondEmailTask);

                // The confirmation is also stored in TempData under the key that
                // EmailResponseSuccess reads, besides being shown in the view rendered here.
                TempData["EmailResponseSuccessMessage"] = result.ConfirmationMessageToUser;
                
                var viewModel = new EmailResponseViewModel { Message = result.ConfirmationMessageToUser, Response = result.ResponseText, Subject = result.Subject };

                return View("EmailResponseResult", viewModel);
            }
            catch (FunctionalException functionalException)
            {
                return View("SimpleErrorResult", new JsonResultViewModel { Result = JsonResultType.Error, Message = functionalException.Message });
            }
            catch (Exception)
            {
                return View("SimpleErrorResult", new JsonResultViewModel { Result = JsonResultType.Error, Message = Properties.Resources.AnErrorOcurred });
            }
        }

        [System.Web.Mvc.HttpGet]
        [GuestPolicy(GuestUserPolicy.TenantAware)]
        public async Task<ActionResult> GuestRespondEmailTask(string token, string key, bool commentRequired)
        {
            // This is the guest version, keyed by token. The 2FA check comes before the comment
            // check and before any response is sent.
            try
            {
                // Request 2FA validation, if needed
                if (await FlowActions.DoesGuestTaskRequire2FA(token))
                {
                    // The return URL carries the token, tenant, key and comment flag, so the
                    // response can be completed after verification.
                    string returnUrl = Url.Action("GuestRespondEmailTask", DefaultCustomFormController, new { token, TenantId = SessionManager.ResolveTenantId(), key, commentRequired }, Request.Url.Scheme);

                    // The return URL built above holds every value this action needs, so after
                    // verification the response can continue where it stopped.
                    return RedirectToAction("GuestTask2FA",
                                            new
                                            {
                                                token = token,
                                                returnUrl = returnUrl
                                            });
                }

                // Check if the response requires a comment
                if (commentRequired)
                {
                    // The guest comment form receives only the token and the key.
                    return RedirectToAction("AddGuestEmailResponseComment", new { token, key });
                }

                // An empty string is sent as the comment when none is required.
                RespondedEmailTaskModel result = await FlowActions.GuestRespondEmailTask(token, key, "");

                var viewModel = new EmailResponseViewModel { Message = result.ConfirmationMessageToUser, Response = result.ResponseText, Subject = result.Subject };

                return View("EmailResponseResult", viewModel);
            }
            catch (FunctionalException functionalException)
            {
                var jsonResult = new JsonResultViewModel { Result = JsonResultType.Error, Message = functionalException.Message };

                return View("GuestError", jsonResult);
            }
            catch (Exception)
            {
                var jsonResult = new JsonResultViewModel { Result = JsonResultType.Error, Message = Properties.Resources.AnErrorOcurred };

                return View("GuestError", jsonResult);
            }
        }

        /// <summary>
        /// The add comment.
        /// </summary>
        /// <param name="token">The guest task token.</param>
        /// <param name="key">The response key.</param>
        /// <returns>
        /// The view.
        /// </returns>
        [System.Web.Mvc.HttpGet]
        [GuestPolicy(GuestUserPolicy.TenantAware)]
        public ActionResult AddGuestEmailResponseComment(string token, string key)
        {
            // The task is looked up synchronously by guest token to find the chosen option text
            // and subject. First throws when no option matches the key.
            TaskModel model = FlowActions.GetGuestTaskRenderInfo(token);

            string answer = model.TaskResponse.Options.Where(r => r.Value == key).First().Text;

            var viewModel = new AddGuestCommentViewModel();
            viewModel.Token = token;
            viewModel.Key = key;
            viewModel.Response = answer;
            viewModel.Subject = model.TaskSubject.Value;

            return View(viewModel);
        }

        /// <summary>
        /// The add comment.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>
        /// The view.
        /// </returns>
        [System.Web.Mvc.HttpPost]
        [GuestPolicy(GuestUserPolicy.TenantAware)]
        public async Task<ActionResult> AddGuestEmailResponseComment(AddGuestCommentViewModel model)
        {
            // Unlike AddEmailResponseComment, any failure after validation shows the generic
            // AnErrorOcurred text in the GuestError view, not the exception message.
            if (!ModelState.IsValid)
            {
                return View(model);
            }

            try
            {
                RespondedEmailTaskModel result = await FlowActions.GuestRespondEmailTask(model.Token, model.Key, model.Comment);

                var viewModel = new EmailResponseViewModel { Message = result.ConfirmationMessageToUser, Response = result.ResponseText, Subject = result.Subject };

                return View("EmailResponseResult", viewModel);
            }
            catch (Exception)
            {
                var jsonResult = new JsonResultViewModel { Result = JsonResultType.Error, Message = Properties.Resources.AnErrorOcurred };

                return View("GuestError", jsonResult);
            }
        }

        [System.Web.Mvc.HttpGet]
        public ActionResult EmailResponseSuccess(Guid flowId, Guid flowStepId, Guid stepToId, string response, string subject)
        {
            // Message comes from TempData and is null when the entry was never set or has already
            // been read. Response and subject come from the query string.
            var viewModel = new EmailResponseViewModel
            {
                Message = (string)TempData["EmailResponseSuccessMessage"],
                Response = response,
                Subject = subject
            };

            return View("EmailResponseResult", viewModel);
        }

        /// <summary>
        /// Builds the detailed actions table used by FlowStepDetails. Each action gets a two-column
        /// row, followed, when it has addressees, by a row that spans both columns and holds a
        /// nested table with seven columns per addressee.
        /// </summary>
        private string BuildStepsActionsDetailsTable(FlowStepModel step)
        {
            var toColumns = new[] { "Addressee", "Subject", "Dispatched", "Delivered", "DeliveredPushNotification", "Read", "ReadBy" };
            // The length of headMain also sets the colspan of the nested-table row, so adding a
            // main column widens that row to match.
            var headMain = new[] { "TimeFired", "ActionClass" };

            var table = new TagBuilder("table");
            table.AddCssClass("table table-responsive table-no-bordered detailsTable table-striped table-hover");
            table.InnerHtml += "<thead><tr>";

            foreach (string head in headMain)
            {
                table.InnerHtml += "<th>" + WebUtilities.GetTranslatedMessage(head) + "</th>";
            }

            table.InnerHtml += "</tr></thead>";
            table.InnerHtml += "<tbody>";

            IOrderedEnumerable<FlowStepActionModel> sortedActions = step.FlowStepActions
                .OrderBy(action => action.TimeFired);

            foreach (FlowStepActionModel action in sortedActions)
            {
                table.InnerHtml += "<tr>";
                table.InnerHtml += "<td>" + LocalizeDateTimeZoneHelper.ConvertSystemTimeToUserTimeZone(action.TimeFired) + "</td>";
                table.InnerHtml += "<td>" + action.ActionClass.GetFriendlyName(Fennorix.Common.Properties.Resources.ResourceManager) + "</td>";

                table.InnerHtml += "</tr>";

                if (action.FlowStepActionTos.Count > 0)
                {
                    var tableTo = new TagBuilder("table");
                    tableTo.AddCssClass("table table-responsive table-bordered table-condensed ");
                    tableTo.InnerHtml += "<thead><tr>";
                    foreach (string head in toColumns)
                    {
                        tableTo.InnerHtml += "<th>" + WebUtilities.GetTranslatedMessage(head) + "</th>";
                    }

                    tableTo.InnerHtml += "</tr></thead>";
                    tableTo.InnerHtml += "<tbody>";
                    foreach (FlowStepActionToModel toItem in action.FlowStepActionTos)
                    {
                        tableTo.InnerHtml += "<tr>";
                        tableTo.InnerHtml += "<td>" + (HttpUtility.HtmlEncode(toItem.GetAddresseeDisplayName())) + "</td>";
                        tableTo.InnerHtml += "<td>" + (HttpUtility.HtmlEncode(toItem.Subject)) + "</td>";
                        // Null timestamps become empty cells through
                        // GetUserLocalDateTimeStringFromUTC.
                        tableTo.InnerHtml += "<td>" + (GetUserLocalDateTimeStringFromUTC(toItem.Dispatched)) + "</td>";
                        tableTo.InnerHtml += "<td>" + (GetUserLocalDateTimeStringFromUTC(toItem.Delivered)) + "</td>";
                        tableTo.InnerHtml += "<td>" + (GetUserLocalDateTimeStringFromUTC(toItem.DeliveredPushNotification)) + "</td>";
                        tableTo.InnerHtml += "<td>" + (GetUserLocalDateTimeStringFromUTC(toItem.Read)) + "</td>";
                        // ReadBy shows the encoded user name, or nothing when there is no user or
                        // its id is Guid.Empty.
                        tableTo.InnerHtml += "<td>" + (GetUserDisplayName(toItem.User)) + "</td>";

                        tableTo.InnerHtml += "</tr>";
                    }

                    tableTo.InnerHtml += "</tbody>";

                    table.InnerHtml += "<tr><td colspan='" + headMain.Count() + "'>";
                    table.InnerHtml += tableTo.ToString();
                    table.InnerHtml += "</td></tr>";
                }
            }

            table.InnerHtml += "</tbody>";

            return table.ToString();
        }

        /// <summary>
        /// Converts a system time to the user's zone and prints it with DateTime.ToString. A null
        /// value gives an empty string.
        /// </summary>
        private string GetUserLocalDateTimeStringFromUTC(DateTime? date)
        {
            if (!date.HasValue)
            {
                return string.Empty;
            }

            return LocalizeDateTimeZoneHelper.ConvertSystemTimeToUserTimeZone((DateTime)date).ToString();
        }

        /// <summary>
        /// Builds the addressees table for a flow step.
        /// </summary>
        /// <param name="step">The flow step to build the table.</param>
        /// <returns>
        /// The HTML tag.
        /// </returns>
        private static string BuildStepsToTable(FlowStepModel step, Guid flowId, string responsePage, bool useEmptyLayout, bool openInSameTab)
        {
            // Builds one row per addressee, and every cell except the signature cell links to the
            // response page for that addressee. Both callers pass whether the task form is MVC as
            // openInSameTab, so MVC forms open in the same tab and the rest open in a new one.
            var headers = new List<string>
            {
                WebUtilities.GetTranslatedMessage("Addressee"),
                WebUtilities.GetTranslatedMessage("Dispatched"),
                WebUtilities.GetTranslatedMessage("Delivered"),
                WebUtilities.GetTranslatedMessage("DeliveredPushNotification"),
                WebUtilities.GetTranslatedMessage("Read"),
                WebUtilities.GetTranslatedMessage("ReadBy"),
                WebUtilities.GetTranslatedMessage("Responded"),
                WebUtilities.GetTranslatedMessage("RespondedBy"),
                WebUtilities.GetTranslatedMessage("Response"),
                WebUtilities.GetTranslatedMessage("Progress")
            };

            bool existsSignature = false;

            // The Signature column appears only when at least one addressee has a signature
            // result. Every row then gets a cell, empty for addressees without one.
            if (step.FlowStepTos.Exists(stepTo => stepTo.ValidSignature != null))
            {
                headers.Add(WebUtilities.GetTranslatedMessage("Signature"));
                existsSignature = true;
            }

            var table = new TagBuilder("table");
            table.AddCssClass("table table-responsive table-no-bordered detailsTable");
            table.InnerHtml += "<thead><tr>";

            foreach (string header in headers)
            {
                table.InnerHtml += "<th>" + header + "</th>";
            }

            table.InnerHtml += "</thead></tr>";
            table.InnerHtml += "<tbody>";

            foreach (FlowStepToModel item in step.FlowStepTos)
            {
                table.InnerHtml += "<tr>";

                // The link is built by concatenation: responsePage, then ?flowId=, &taskId=,
                // &taskToId= and &useEmptyLayout=. bool.ToString writes the flag as True or False.
                string navigationUrl = responsePage + "?flowId=" + flowId + "&taskId=" + step.Id + "&taskToId=" + item.Id +
                                       "&useEmptyLayout=" + useEmptyLayout;

                string target = "target=\"" + (openInSameTab ? "_self" : "_blank") + "\"";

                // A work queue name takes precedence over a user name. A null result leaves an
                // empty cell without a link.
                string addressee = GetStepAddresseeDisplayName(item);
                if (addressee != null)
                {
                    table.InnerHtml += "<td><a href='" + navigationUrl + "' " + target + ">" + addressee + "</a></td>";
                }
                else
                {
                    table.InnerHtml += "<td></td>";
                }

                table.InnerHtml += CreateStepToCell(navigationUrl, target, item.Dispatched);
                table.InnerHtml += CreateStepToCell(navigationUrl, target, item.Delivered);
                table.InnerHtml += CreateStepToCell(navigationUrl, target, item.DeliveredPushNotification);
                table.InnerHtml += CreateStepToCell(navigationUrl, target, item.Read);
                table.InnerHtml += CreateStepToCell(navigationUrl, target, GetUserDisplayName(item.ReadBy));
                table.InnerHtml += CreateStepToCell(navigationUrl, target, item.Responded);
                table.InnerHtml += CreateStepToCell(navigationUrl, target, GetUserDisplayName(item.RespondedBy));
                table.InnerHtml += CreateStepToCell(navigationUrl, target, HttpUtility.HtmlEncode(item.ResponseKey));
                // The escaped percent sign is a literal, so the number is not multiplied by 100: a
                // Progress of 45 prints as 45%.
                table.InnerHtml += CreateStepToCell(navigationUrl, target, item.Progress.ToString("0\\%"));

                if (existsSignature)
                {
                    string validSignature = string.Empty;

                    if (item.ValidSignature != null)
                    {
                        var imagen = new TagBuilder("img");

                        // true shows the select image with the ValidSignature text, and false
                        // shows the del image with the InvalidSignature text. Both texts are set
                        // as alternate text and tooltip.
                        if ((bool)item.ValidSignature)
                        {
                            imagen.Attributes.Add("url", WebUtilities.GetThemeRelativeUrl("Images/select.gif"));
                            string validSignatureText = WebUtilities.GetTranslatedMessage("ValidSignature");
                            imagen.Attributes.Add("AlternateText", validSignatureText);
                            imagen.Attributes.Add("ToolTip", validSignatureText);
                        }
                        else
                        {
                            imagen.Attributes.Add("url", WebUtilities.GetThemeRelativeUrl("Images/del.gif"));
                            string invalidSignatureText = WebUtilities.GetTranslatedMessage("InvalidSignature");
                            imagen.Attributes.Add("AlternateText", invalidSignatureText);
                            imagen.Attributes.Add("ToolTip", invalidSignatureText);
                        }

                        validSignature = imagen.ToString();
                    }

                    table.InnerHtml += "<td>" + validSignature + "</td>";
                }

                table.InnerHtml += "</tr>";
            }

            table.InnerHtml += "</tbody>";

            return table.ToString();
        }

        /// <summary>
        /// Returns an empty string for no user or a Guid.Empty id. Otherwise it returns the
        /// HTML-encoded display name, ready to be placed in markup.
        /// </summary>
        private static string GetUserDisplayName(SimpleUserModel user)
        {
            if (user == null || user.Id == Guid.Empty)
            {
                return string.Empty;
            }

            return HttpUtility.HtmlEncode(user.DisplayName);
        }

        /// <summary>
        /// Works like GetUserDisplayName, but a missing user is shown as the encoded SystemUser
        /// text. The data history and attachment lists use it for their author columns.
        /// </summary>
        private static string GetUserDisplayNameOrSystemUser(SimpleUserModel user)
        {
            if (user == null || user.Id == Guid.Empty)
            {
                return HttpUtility.HtmlEncode(Fennorix.Common.Properties.Resources.SystemUser);
            }

            return HttpUtility.HtmlEncode(user.DisplayName);
        }

        private static string GetStepAddresseeDisplayName(FlowStepToModel stepTo)
        {
            // A step addressed to a work queue shows the queue's name. Otherwise it shows the
            // user's name through GetUserDisplayName.
            if (stepTo.WorkQueue != null)
            {
                return GetWorkQueueDisplayName(stepTo.WorkQueue);
            }
            else
            {
                return GetUserDisplayName(stepTo.User);
            }
        }

        private static string GetWorkQueueDisplayName(SimpleSecurityMemberModel workQueue)
        {
            // A null work queue gives an empty string. A present one gives its encoded display
            // name.
            if (workQueue != null)
            {
                return HttpUtility.HtmlEncode(workQueue.DisplayName);
            }

            return string.Empty;
        }

        private static string CreateStepToCell(string navigationUrl, string target, string data)
        {
            // data is inserted as-is, so callers pass text that is already encoded or generated,
            // as the HtmlEncode and GetUserDisplayName calls in BuildStepsToTable do.
            return "<td><a href='" + navigationUrl + "' " + target + ">" + data + "</a></td>";
        }

        private static string CreateStepToCell(string navigationUrl, string target, DateTime? data)
        {
            // A null date still produces a linked cell, with an empty link text.
            return CreateStepToCell(navigationUrl, target, (data != null) ? LocalizeDateTimeZoneHelper.ConvertSystemTimeToUserTimeZone((DateTime)data).ToString() : string.Empty);
        }

        /// <summary>
        /// Generates the hyper link for the step name.
        /// </summary>
        /// <param name="info">The flow information.</param>
        /// <param name="step">The step.</param>
        /// <param name="stepClass">The template step class.</param>
        /// <returns>
        /// The HTML of the label with the link.
        /// </returns>
        private string GenerateHyperLink(FlowModel info, FlowStepModel step, TemplateStepClassResponse.TemplateClass stepClass, bool useEmptyLayout)
        {
            // Produces a bold label with the step class image and a link to the step's custom
            // form. The href's opening quote is written into the label's InnerHtml and closed by
            // the quote and bracket at the end of link, so the two strings only form a valid
            // anchor together.
            string link = string.Empty;
            // The step name is URL-encoded for the query string and HTML-encoded separately for
            // the link text.
            string stepName = HttpUtility.UrlEncode(step.FlowStepName);

            string parameters = "?templateID=" + info.TemplateId +
                                "&templateVersionID=" + info.VersionId +
                                "&flowID=" + info.FlowId +
                                "&stepID=" + step.Id +
                                "&templateStepId=" + step.TemplateStep.TemplateStepId +
                                "&flowStepName=" + stepName +
                                "&useEmptyLayout=" + useEmptyLayout;

            // Set the flag to true in order to always use the parent step for InteractiveContext filter
            bool filterByParentStepId = false;

            // With the flag set to false, this branch never runs. A step with a parent adds that
            // parent's id, and a top-level step, whose ParentFlowStepId is Guid.Empty, adds none.
            if (filterByParentStepId)
            {
                parameters += "&parentFlowStepID=" + step.Id;
            }
            else if (step.ParentFlowStepId != Guid.Empty)
            {
                parameters += "&parentFlowStepID=" + step.ParentFlowStepId;
            }

            // The value written is the negation of the flag, so with the flag false the URL
            // carries filterByParentStepId=True.
            parameters += $"&filterByParentStepId={!filterByParentStepId}";

            // ModelHelper supplies the form path for the step class, and the query string is
            // appended to it directly.
            link = ModelHelper.GetFlowStepCustomForm(stepClass.TemplateStepClassId) + parameters + "\">" + HttpUtility.HtmlEncode(step.FlowStepName);

            var label = new TagBuilder("label") { Attributes = { { "Style", "font-weight:600;" } }, InnerHtml = "<img src='" + Url.Action("Draw", "Graph", new { flowImageType = ImageRequestType.StepClassImage, classId = stepClass.TemplateStepClassId }) + "' style='margin-right:5px;'/><a href=\"" };

            label.InnerHtml = label.InnerHtml + link + "</a>";

            return label.ToString();
        }

        [JsonErrorHandler]
        [System.Web.Mvc.HttpGet]
        public async Task<ContentResult> GetFlowDataItems(Guid flowId, Guid templateId, Guid versionId)
        {
            // The flow's values are joined with the version's data definitions by data id in
            // GetFlowDataItemsList. Only versionId is used to load the definitions.
            List<DataItemModel> dataItems = await FlowActions.GetFlowData(flowId);
            Dictionary<Guid, TemplateDataModel> dataItemsModel = await PackageActions.GetTemplateData(versionId);

            List<Dictionary<string, object>> resultList = GetFlowDataItemsList(dataItems, dataItemsModel);

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Data = resultList, Result = JsonResultType.OK }).ToString(),
                    "application/json");
        }

        [JsonErrorHandler]
        [System.Web.Mvc.HttpGet]
        public async Task<ContentResult> GetFlowDataItemsIfStep(Guid flowId, Guid templateId, Guid versionId, Guid stepId)
        {
            // This endpoint uses the same join, but returns only the data items changed at stepId,
            // valued as they stood right after that step.
            List<DataItemModel> dataItems = await FlowActions.GetFlowData(flowId);
            Dictionary<Guid, TemplateDataModel> dataItemsModel = await PackageActions.GetTemplateData(versionId);

            List<Dictionary<string, object>> resultList = GetFlowDataItemsListIfStep(dataItems, dataItemsModel, stepId);

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Data = resultList, Result = JsonResultType.OK }).ToString(),
                    "application/json");
        }

        [System.Web.Mvc.HttpGet]
        public async Task<ActionResult> DisplayAction(Guid flowId, Guid flowStepId, Guid flowStepActionId, Guid flowStepActionToId, bool? useEmptyLayout)
        {
            // A single action addressee is loaded by its four ids and passed to the view.
            var model = await FlowActions.GetAction(flowId, flowStepId, flowStepActionId, flowStepActionToId);

            return View(model);
        }

        /// <summary>
        /// Builds one row per flow data item. The dictionary indexer throws KeyNotFoundException
        /// when a data id has no definition in the version.
        /// </summary>
        private List<Dictionary<string, object>> GetFlowDataItemsList(List<DataItemModel> dataItems, Dictionary<Guid, TemplateDataModel> dataItemsModel)
        {
            var resultList = new List<Dictionary<string, object>>();
            foreach (DataItemModel data in dataItems)
            {
                var item = new Dictionary<string, object>();

                TemplateDataModel templateItem = dataItemsModel[data.DataId];

                item.Add("Name", data.Name);
                item.Add("Description", templateItem.Description);
                item.Add("Domain", templateItem.DomainName);
                // Multivalued is sent as localized Yes or No text, not as a boolean.
                item.Add("Multivalued", data.IsMultivalued ? Properties.Resources.Yes : Properties.Resources.No);
                item.Add("Value", ModelHelper.GetDataValue(templateItem.DataType, data.Values));
                item.Add("Group", templateItem.Group);
                item.Add("Line", templateItem.Line);

                // The history table is attached only when the item has history entries.
                if (data.History.Count > 0)
                {
                    item.Add("DataHistory", BuildDataHistory(data, templateItem));
                }

                resultList.Add(item);
            }

            return resultList;
        }

        /// <summary>
        /// Used in Resend Detail Step.
        /// </summary>
        private List<Dictionary<string, object>> GetFlowDataItemsListIfStep(List<DataItemModel> dataItems, Dictionary<Guid, TemplateDataModel> dataItemsModel, Guid stepId)
        {
            // Keeps only the data items whose history has an entry made at stepId, matched on
            // Step.Id.
            var resultList = new List<Dictionary<string, object>>();

            foreach (DataItemModel data in dataItems)
            {
                if (data.History.Count > 0)
                {
                    if (data.History.Exists(c => c.Step.Id == stepId))
                    {
                        var item = new Dictionary<string, object>();

                        TemplateDataModel templateItem = dataItemsModel[data.DataId];
                        item.Add("Name", data.Name);
                        item.Add("Description", templateItem.Description);
                        item.Add("Domain", templateItem.DomainName);
                        item.Add("Multivalued", data.IsMultivalued ? Properties.Resources.Yes : Properties.Resources.No);

                        List<DataHistoryModel> result = data
                            .History.OrderBy(d => d.TimeModified)
                            .ToList();

                        int stepIndex = result.FindLastIndex(c => c.Step.Id == stepId);

                        // Each history entry holds the value from before its change, as
                        // BuildDataHistory's LastValue column shows. The value right after the
                        // step's last change is therefore the next entry's value, or the current
                        // value when that change is the latest. For example, sorted entries [X, S,
                        // Y] with the step at index 1 give Y's instances, while [X, S] gives
                        // data.Values.
                        List<DataInstanceValue> dataItemValue = (stepIndex < (result.Count - 1)) ? result.ElementAt(stepIndex + 1).Instances : data.Values;

                        item.Add("Value", ModelHelper.GetDataValue(templateItem.DataType, dataItemValue));
                        item.Add("Group", templateItem.Group);
                        item.Add("Line", templateItem.Line);
                        item.Add("DataHistory", BuildDataHistoryIfStep(data, templateItem, stepId));

                        resultList.Add(item);
                    }
                }
            }

            return resultList;
        }

        /// <summary>
        /// Builds the data history table for a data item.
        /// </summary>
        /// <param name="data">The flow data item.</param>
        /// <param name="templateItem">The corresponding template data.</param>
        /// <returns>
        /// The HTML tag.
        /// </returns>
        private string BuildDataHistory(DataItemModel data, TemplateDataModel templateItem)
        {
            // Rows are history entries in time order. Each row pairs an entry's stored value
            // (LastValue) with the next entry's value, or with the current value for the last row,
            // so the table reads as a chain of changes. For example, entries holding A and B with
            // current value C give the rows A to B and B to C.
            var heads = new[] { WebUtilities.GetTranslatedMessage("Step"), WebUtilities.GetTranslatedMessage("LastValue"), WebUtilities.GetTranslatedMessage("Value"), WebUtilities.GetTranslatedMessage("TimeLastModified"), Properties.Resources.ModifiedBy, Properties.Resources.ActionType };

            var table = new TagBuilder("table");
            table.AddCssClass("table table-responsive table-no-bordered detailsTable");

            table.InnerHtml += "<thead><tr>";

            foreach (string head in heads)
            {
                table.InnerHtml += "<th>" + head + "</th>";
            }

            table.InnerHtml += "</thead></tr>";

            table.InnerHtml += "<tbody>";

            IOrderedEnumerable<DataHistoryModel> sortedHistory = data.History
                .OrderBy(d => d.TimeModified);

            // currentHistory starts at the first entry and moves one step forward on each pass.
            // Inside the loop, previousHistory is entry i and currentHistory is entry i+1, or null
            // on the last pass.
            DataHistoryModel currentHistory = sortedHistory.ElementAtOrDefault(0);

            for (int i = 0; i < sortedHistory.Count(); i++)
            {
                DataHistoryModel previousHistory = currentHistory;
                currentHistory = sortedHistory.ElementAtOrDefault(i + 1);

                table.InnerHtml += "<tr>";

                table.InnerHtml += "<td>" + HttpUtility.HtmlEncode(previousHistory.Step.FlowStepName) + "</td>";
                // The old value in the first row is wrapped in a tooltip span labelled as the
                // initial value.
                table.InnerHtml += "<td>" + (i == 0 ? "<span data-toggle='tooltip' title='" + Properties.Resources.InitialValue + "'>" + HttpUtility.HtmlEncode(ModelHelper.GetDataValue(templateItem.DataType, previousHistory.Instances)) + "</span>" : HttpUtility.HtmlEncode(ModelHelper.GetDataValue(templateItem.DataType, previousHistory.Instances))) + "</td>";
                table.InnerHtml += "<td>" + (currentHistory != null ? HttpUtility.HtmlEncode(ModelHelper.GetDataValue(templateItem.DataType, currentHistory.Instances)) : HttpUtility.HtmlEncode(ModelHelper.GetDataValue(templateItem.DataType, data.Values))) + "</td>";
                table.InnerHtml += "<td>" + GetDateTimeStringByUserLocalization(previousHistory.TimeModified) + "</td>";
                // An empty ModifiedBy falls back to the system-user text.
                table.InnerHtml += "<td>" + GetUserDisplayNameOrSystemUser(previousHistory.ModifiedBy) + "</td>";
                table.InnerHtml += "<td>" + previousHistory.EditAction.GetFriendlyName() + "</td>";

                table.InnerHtml += "</tr>";
            }

            table.InnerHtml += "</tbody>";

            return table.ToString();
        }

        /// <summary>
        /// Used in Resend Detail Step.
        /// </summary>
        private string BuildDataHistoryIfStep(DataItemModel data, TemplateDataModel templateItem, Guid stepId)
        {
            // Uses the same chain as BuildDataHistory, but emits rows only for entries made at
            // stepId, matched on Step.FlowStepId. The new value still comes from whichever entry
            // follows in the full history, even when that entry belongs to another step.
            var heads = new[] { WebUtilities.GetTranslatedMessage("Step"), WebUtilities.GetTranslatedMessage("LastValue"), WebUtilities.GetTranslatedMessage("Value"), WebUtilities.GetTranslatedMessage("TimeLastModified"), Properties.Resources.ModifiedBy, Properties.Resources.ActionType };

            var table = new TagBuilder("table");
            table.AddCssClass("table table-responsive table-no-bordered detailsTable");

            table.InnerHtml += "<thead><tr>";

            foreach (string head in heads)
            {
                table.InnerHtml += "<th>" + head + "</th>";
            }

            table.InnerHtml += "</thead></tr>";

            table.InnerHtml += "<tbody>";

            IOrderedEnumerable<DataHistoryModel> sortedHistory = data.History
                .OrderBy(d => d.TimeModified);

            DataHistoryModel currentHistory = sortedHistory.ElementAtOrDefault(0);

            for (int i = 0; i < sortedHistory.Count(); i++)
            {
                DataHistoryModel previousHistory = currentHistory;
                currentHistory = sortedHistory.ElementAtOrDefault(i + 1);

                if (previousHistory.Step.FlowStepId == stepId)
                {
                    table.InnerHtml += "<tr>";

                    table.InnerHtml += "<td>" + HttpUtility.HtmlEncode(previousHistory.Step.FlowStepName) + "</td>";
                    table.InnerHtml += "<td>" + (i == 0 ? "<span data-toggle='tooltip' title='" + Properties.Resources.InitialValue + "'>" + HttpUtility.HtmlEncode(ModelHelper.GetDataValue(templateItem.DataType, previousHistory.Instances)) + "</span>" : HttpUtility.HtmlEncode(ModelHelper.GetDataValue(templateItem.DataType, previousHistory.Instances))) + "</td>";
                    table.InnerHtml += "<td>" + (currentHistory != null ? HttpUtility.HtmlEncode(ModelHelper.GetDataValue(templateItem.DataType, currentHistory.Instances)) : HttpUtility.HtmlEncode(ModelHelper.GetDataValue(templateItem.DataType, data.Values))) + "</td>";
                    table.InnerHtml += "<td>" + GetDateTimeStringByUserLocalization(previousHistory.TimeModified) + "</td>";
                    table.InnerHtml += "<td>" + GetUserDisplayNameOrSystemUser(previousHistory.ModifiedBy) + "</td>";
                    table.InnerHtml += "<td>" + previousHistory.EditAction.GetFriendlyName() + "</td>";

                    table.InnerHtml += "</tr>";
                }
            }

            table.InnerHtml += "</tbody>";

            return table.ToString();
        }

        [JsonErrorHandler]
        [System.Web.Mvc.HttpGet]
        public async Task<ContentResult> GetFlowRoles(Guid flowId)
        {
            // Role members and history for the flow are shaped into rows much like the data-item
            // rows.
            List<RoleItemModel> result = await FlowActions.GetFlowRoles(flowId);
            List<Dictionary<string, object>> resultList = GetRolesList(result);

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Data = resultList, Result = JsonResultType.OK }).ToString(),
                    "application/json");
        }

        [JsonErrorHandler]
        [System.Web.Mvc.HttpGet]
        public async Task<ContentResult> GetFlowRolesIfStep(Guid flowId, Guid stepId)
        {
            List<RoleItemModel> result = await FlowActions.GetFlowRoles(flowId);
            List<Dictionary<string, object>> resultList = GetRolesListIfStep(result, stepId);

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Data = resultList, Result = JsonResultType.OK }).ToString(),
                    "application/json");
        }

        /// <summary>
        /// Returns one row per role with the member names joined, plus a history table when the
        /// role has history.
        /// </summary>
        public static List<Dictionary<string, object>> GetRolesList(List<RoleItemModel> roles)
        {
            var resultList = new List<Dictionary<string, object>>();
            foreach (RoleItemModel role in roles)
            {
                // GetRoleMembers returns null for a role with no members, so Value can be null in
                // the JSON.
                var item = new Dictionary<string, object> { { "Name", role.Name }, { "Value", GetRoleMembers(role.Members) } };

                if (role.History.Count > 0)
                {
                    item.Add("DataHistory", BuildRoleHistory(role));
                }

                resultList.Add(item);
            }

            return resultList;
        }

        /// <summary>
        /// This is the role counterpart of GetFlowDataItemsListIfStep. It uses the same next-entry
        /// rule to pick the members right after the step's last change.
        /// </summary>
        public List<Dictionary<string, object>> GetRolesListIfStep(List<RoleItemModel> roles, Guid stepId)
        {
            var resultList = new List<Dictionary<string, object>>();

            foreach (RoleItemModel role in roles)
            {
                if (role.History.Count > 0)
                {
                    if (role.History.Exists(c => c.Step.Id == stepId))
                    {
                        List<RoleHistoryModel> result = role
                            .History.OrderBy(d => d.TimeModified)
                            .ToList();

                        int stepIndex = result.FindLastIndex(c => c.Step.Id == stepId);

                        // For example, with four sorted entries, a last change at index 3 gives
                        // role.Members, and a last change at index 1 gives entry 2's members.
                        List<RoleMemberModel> roleValue = (stepIndex < (result.Count - 1)) ? result.ElementAt(stepIndex + 1).Members : role.Members;

                        var item = new Dictionary<string, object>
                                       {
                                           { "Name", role.Name },
                                           { "Value", GetRoleMembers(roleValue) },
                                           { "DataHistory", BuildRoleHistoryIfStep(role, stepId) },
                                       };

                        resultList.Add(item);
                    }
                }
            }

            return resultList;
        }

        [JsonErrorHandler]
        [System.Web.Mvc.HttpGet]
        public async Task<ContentResult> GetItemsListFormula(Guid templateId, Guid versionId, Guid flowId, Guid stepId)
        {
            // For one step, collects the roles and data items that the step changed, keyed by Id,
            // with roles first and data items after them in one list. Each carries its value after
            // the step and a one-entry map with the value set at that step by a formula or script.
            List<RoleItemModel> flowRoles = await FlowActions.GetFlowRoles(flowId);
            List<DataItemModel> dataItems = await FlowActions.GetFlowData(flowId);
            Dictionary<Guid, TemplateDataModel> dataItemsModel = await PackageActions.GetTemplateData(versionId);

            var resultList = new List<Dictionary<string, object>>();

            foreach (RoleItemModel role in flowRoles)
            {
                if (role.History.Count > 0)
                {
                    if (role.History.Exists(c => c.Step.Id == stepId))
                    {
                        List<RoleHistoryModel> result = role
                            .History.OrderBy(d => d.TimeModified)
                            .ToList();

                        int stepIndex = result.FindLastIndex(c => c.Step.Id == stepId);

                        List<RoleMemberModel> roleValue = (stepIndex < (result.Count - 1)) ? result.ElementAt(stepIndex + 1).Members : role.Members;

                        var item = new Dictionary<string, object>
                                       {
                                           { "Id", role.RoleId },
                                           { "Value", GetRoleMembers(roleValue) },
                                           { "RoleHistory", BuildRoleHistoryFormulaStep(role, stepId) },
                                       };

                        resultList.Add(item);
                    }
                }
            }

            foreach (DataItemModel data in dataItems)
            {
                if (data.History.Count > 0)
                {
                    if (data.History.Exists(c => c.Step.Id == stepId))
                    {
                        // A data id without a definition throws KeyNotFoundException, as in the
                        // other data lists.
                        TemplateDataModel templateItem = dataItemsModel[data.DataId];

                        List<DataHistoryModel> result = data
                            .History.OrderBy(d => d.TimeModified)
                            .ToList();

                        int stepIndex = result.FindLastIndex(c => c.Step.Id == stepId);

                        List<DataInstanceValue> dataItemValue = (stepIndex < (result.Count - 1)) ? result.ElementAt(stepIndex + 1).Instances : data.Values;

                        var item = new Dictionary<string, object>
                                       {
                                           { "Id", data.DataId },
                                           { "Value", ModelHelper.GetDataValue(templateItem.DataType, dataItemValue) },
                                           { "DataHistory", BuildDataHistoryFormulaStep(data, templateItem, stepId) }
                                       };

                        resultList.Add(item);
                    }
                }
            }

            return Content(
                JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Data = resultList, Result = JsonResultType.OK }).ToString(),
                "application/json");
        }

        [JsonErrorHandler]
        [System.Web.Mvc.HttpPost]
        public async Task<ContentResult> QuickRespondTask(QuickResponseModel quickResponseModel)
        {
            // Errors from the call are not caught in this action. On success the envelope carries
            // no data.
            await FlowActions.QuickRespondTask(quickResponseModel);

            return Content(
                JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Result = JsonResultType.OK }).ToString(),
                "application/json");
        }

        [System.Web.Mvc.HttpPost]
        public async Task<ContentResult> CheckFiredQuickResponseStatus(Fennorix.BusinessLayer.Messages.Flows.BackgroundResponseCompletedRequest firedResponse)
        {
            // Data reports whether a previously fired quick response has finished, as judged by
            // FlowActions.
            bool finished = await FlowActions.CheckFiredQuickResponseStatus(firedResponse);

            return Content(
                JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Result = JsonResultType.OK, Data = finished }).ToString(),
                "application/json");
        }

        /// <summary>
        /// Picks the latest entry at stepId whose edit was a formula or a script, and shows its
        /// members. With no such entry the value is an empty string. The result always has exactly
        /// one key, stepId.
        /// </summary>
        private Dictionary<Guid, string> BuildRoleHistoryFormulaStep(RoleItemModel role, Guid stepId)
        {
            var dictionary = new Dictionary<Guid, string>();

            List<RoleHistoryModel> roleHistory = role.History;

            string value = "";
            if (roleHistory.Count() > 0)
            {
                RoleHistoryModel stepHistory = roleHistory.Where(c => c.Step.FlowStepId == stepId && (c.EditAction == EditActions.Formula || c.EditAction == EditActions.Script)).OrderBy(d => d.TimeModified).LastOrDefault();
                if (stepHistory != null)
                {
                    value = GetRoleMembers(stepHistory.Members);
                }
            }

            dictionary.Add(stepId, value);

            return dictionary;
        }

        /// <summary>
        /// This is the data-item counterpart of BuildRoleHistoryFormulaStep, with the same filter
        /// on step, edit action and latest time, and an empty string when nothing matches.
        /// </summary>
        private static Dictionary<Guid, string> BuildDataHistoryFormulaStep(DataItemModel data, TemplateDataModel templateItem, Guid stepId)
        {
            var dictionary = new Dictionary<Guid, string>();

            List<DataHistoryModel> dataHistory = data.History;

            string value = "";
            if (dataHistory.Count() > 0)
            {
                DataHistoryModel stepHistory = dataHistory.Where(c => c.Step.FlowStepId == stepId && (c.EditAction == EditActions.Formula || c.EditAction == EditActions.Script)).OrderBy(d => d.TimeModified).LastOrDefault();
                if (stepHistory != null)
                {
                    value = ModelHelper.GetDataValue(templateItem.DataType, stepHistory.Instances);
                }
            }

            dictionary.Add(stepId, value);

            return dictionary;
        }

        private static string BuildRoleHistory(RoleItemModel role)
        {
            // The method is static, so it reaches the session through SessionManagerHelper instead
            // of the instance SessionManager used by GetDateTimeStringByUserLocalization.
            FennorixSessionManager sessionManager = SessionManagerHelper.GetSessionManager<FennorixSessionManager>();

            var heads = new[] { WebUtilities.GetTranslatedMessage("Step"), WebUtilities.GetTranslatedMessage("LastValue"), WebUtilities.GetTranslatedMessage("Value"), WebUtilities.GetTranslatedMessage("TimeLastModified"), Properties.Resources.ModifiedBy, Properties.Resources.ActionType };

            var table = new TagBuilder("table");
            table.AddCssClass("table table-responsive table-no-bordered detailsTable");

            table.InnerHtml += "<thead><tr>";

            foreach (string head in heads)
            {
                table.InnerHtml += "<th>" + head + "</th>";
            }

            table.InnerHtml += "</thead></tr>";

            table.InnerHtml += "<tbody>";

                // Uses the same previous and next pairing as BuildDataHistory, comparing role
                // members instead of data values.
                IOrderedEnumerable<RoleHistoryModel> sortedHistory = role.History.OrderBy(d => d.TimeModified);

                RoleHistoryModel currentHistory = sortedHistory.ElementAtOrDefault(0);

                for (int i = 0; i < sortedHistory.Count(); i++)
                {
                    RoleHistoryModel previousHistory = currentHistory;
                    currentHistory = sortedHistory.ElementAtOrDefault(i + 1);

                    table.InnerHtml += "<tr>";

                    table.InnerHtml += "<td>" + HttpUtility.HtmlEncode(previousHistory.Step.FlowStepName) + "</td>";
                    // GetRoleMembers returns plain names, and they are encoded here. The first row
                    // again gets the initial-value tooltip.
                    table.InnerHtml += "<td>" + (i == 0 ? "<span data-toggle='tooltip' title='" + Properties.Resources.InitialValue + "'>" + HttpUtility.HtmlEncode(GetRoleMembers(previousHistory.Members)) + "</span>" : HttpUtility.HtmlEncode(GetRoleMembers(previousHistory.Members))) + "</td>";
                    table.InnerHtml += "<td>" + (currentHistory != null ? HttpUtility.HtmlEncode(GetRoleMembers(currentHistory.Members)) : HttpUtility.HtmlEncode(GetRoleMembers(role.Members))) + "</td>";
                    table.InnerHtml += "<td>" + sessionManager.SessionInformation.UserLocalization.GetString(LocalizeDateTimeZoneHelper.ConvertSystemTimeToUserTimeZone(previousHistory.TimeModified)) + "</td>";
                    // Unlike the data history, a missing ModifiedBy shows as empty, not as the
                    // system user.
                    table.InnerHtml += "<td>" + GetUserDisplayName(previousHistory.ModifiedBy) + "</td>";
                    table.InnerHtml += "<td>" + previousHistory.EditAction.GetFriendlyName() + "</td>";

                    table.InnerHtml += "</tr>";
                }

            table.InnerHtml += "</tbody>";

            return table.ToString();
        }

        /// <summary>
        /// Builds the same role chain, but emits rows only for entries made at stepId, matched on
        /// Step.FlowStepId.
        /// </summary>
        private string BuildRoleHistoryIfStep(RoleItemModel role, Guid stepId)
        {
            var heads = new[] { WebUtilities.GetTranslatedMessage("Step"), WebUtilities.GetTranslatedMessage("LastValue"), WebUtilities.GetTranslatedMessage("Value"), WebUtilities.GetTranslatedMessage("TimeLastModified"), Properties.Resources.ModifiedBy, Properties.Resources.ActionType };

            var table = new TagBuilder("table");
            table.AddCssClass("table table-responsive table-no-bordered detailsTable");

            table.InnerHtml += "<thead><tr>";

            foreach (string head in heads)
            {
                table.InnerHtml += "<th>" + head + "</th>";
            }

            table.InnerHtml += "</thead></tr>";

            table.InnerHtml += "<tbody>";

            IOrderedEnumerable<RoleHistoryModel> sortedHistory = role.History.OrderBy(d => d.TimeModified);

            RoleHistoryModel currentHistory = sortedHistory.ElementAtOrDefault(0);

            for (int i = 0; i < sortedHistory.Count(); i++)
            {
                RoleHistoryModel previousHistory = currentHistory;
                currentHistory = sortedHistory.ElementAtOrDefault(i + 1);

                if (previousHistory.Step.FlowStepId == stepId)
                {
                    table.InnerHtml += "<tr>";

                    table.InnerHtml += "<td>" + HttpUtility.HtmlEncode(previousHistory.Step.FlowStepName) + "</td>";
                    table.InnerHtml += "<td>" + (i == 0 ? "<span data-toggle='tooltip' title='" + Properties.Resources.InitialValue + "'>" + HttpUtility.HtmlEncode(GetRoleMembers(previousHistory.Members)) + "</span>" : HttpUtility.HtmlEncode(GetRoleMembers(previousHistory.Members))) + "</td>";
                    table.InnerHtml += "<td>" + (currentHistory != null ? HttpUtility.HtmlEncode(GetRoleMembers(currentHistory.Members)) : HttpUtility.HtmlEncode(GetRoleMembers(role.Members))) + "</td>";
                    table.InnerHtml += "<td>" + GetDateTimeStringByUserLocalization(previousHistory.TimeModified) + "</td>";
                    table.InnerHtml += "<td>" + GetUserDisplayName(previousHistory.ModifiedBy) + "</td>";
                    table.InnerHtml += "<td>" + previousHistory.EditAction.GetFriendlyName() + "</td>";

                    table.InnerHtml += "</tr>";
                }
            }

            table.InnerHtml += "</tbody>";

            return table.ToString();
        }

        /// <summary>
        /// Joins member names in list order with the user's list separator followed by a space. For
        /// example, names A, B and C with separator ';' give "A; B; C". An empty list returns null,
        /// not an empty string, and a null list throws when Count is read.
        /// </summary>
        private static string GetRoleMembers(List<RoleMemberModel> members)
        {
            string names = null;

            // The separator is read from the session before the count check, so even an empty list
            // needs a session manager.
            string listSeparator = $"{SessionManagerHelper.GetSessionManager<FennorixSessionManager>().SessionInformation.UserLocalization.ListSeparator} ";

            if (members.Count >= 1)
            {
                names = members[0].Name;

                for (int i = 1; i < members.Count; i++)
                {
                    names = names + listSeparator + members[i].Name;
                }
            }

            return names;
        }

        [JsonErrorHandler]
        [System.Web.Mvc.HttpGet]
        public async Task<ContentResult> GetFlowAttachments(Guid flowId)
        {
            // Lists the attachments with their versions. Total is the number of attachments, not
            // of versions.
            List<AttachmentItemModel> result = await FlowActions.GetFlowAttachmentsWithVersions(flowId);
            List<Dictionary<string, object>> resultList = GetFlowAttachmentsList(result, flowId);

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new TableDataListResult { Total = result.Count, Rows = resultList, Result = JsonResultType.OK }).ToString(),
                    "application/json");
        }

        [System.Web.Mvc.HttpGet]
        public ActionResult BackgroundResponses()
        {
            return View("BackgroundResponses");
        }

        private List<Dictionary<string, object>> GetFlowAttachmentsList(List<AttachmentItemModel> attachments, Guid flowId)
        {
            var resultList = new List<Dictionary<string, object>>();
            foreach (AttachmentItemModel data in attachments)
            {
                // File names are returned raw, while user names are HTML-encoded, with the
                // system-user fallback. Permissions is sent as its ToString text.
                var item = new Dictionary<string, object>
                               {
                                   { "Name", data.Name },
                                   { "Version", data.Version },
                                   { "Size", data.Size },
                                   { "CreatedBy", GetUserDisplayNameOrSystemUser(data.CreatedBy) },
                                   { "TimeLastModified", GetDateTimeStringByUserLocalization(data.TimeLastModified) },
                                   { "ModifiedBy", GetUserDisplayNameOrSystemUser(data.ModifiedBy) },
                                   { "Permissions", data.Permissions.ToString() },
                                   { "Id", data.Id }
                               };

                // The version history table is attached only when the attachment has versions.
                if (data.Versions.Count > 0)
                {
                    item.Add("DataHistory", BuildAttachmentHistory(data, flowId));
                }

                resultList.Add(item);
            }

            return resultList;
        }

        /// <summary>
        /// Builds one row per version, oldest first by Created. Each row links to the Attachments
        /// Download action for that version with alwaysDownload false.
        /// </summary>
        private string BuildAttachmentHistory(AttachmentItemModel attachment, Guid flowId)
        {
            var heads = new[] { WebUtilities.GetTranslatedMessage("VersionId"), WebUtilities.GetTranslatedMessage("CreatedBy"), WebUtilities.GetTranslatedMessage("StepName"), WebUtilities.GetTranslatedMessage("TimeLastModified") };

            var table = new TagBuilder("table");
            table.AddCssClass("table table-responsive table-no-bordered detailsTable");

            table.InnerHtml += "<thead><tr>";

            foreach (string head in heads)
            {
                table.InnerHtml += "<th>" + head + "</th>";
            }

            table.InnerHtml += "</thead></tr>";

            table.InnerHtml += "<tbody>";

            IOrderedEnumerable<AttachmentVersionModel> sortedHistory = attachment.Versions.OrderBy(d => d.Created);

            AttachmentVersionModel currentHistory = sortedHistory.ElementAtOrDefault(0);

            for (int i = 0; i < sortedHistory.Count(); i++)
            {
                AttachmentVersionModel previousHistory = currentHistory;
                currentHistory = sortedHistory.ElementAtOrDefault(i + 1);

                string link = Url.Action("Download", "Attachments", new { flowId, attachmentId = attachment.Id, versionId = previousHistory.Id, alwaysDownload = false });

                table.InnerHtml += "<tr>";

                // The version id is both the link text and the versionId route value.
                table.InnerHtml += "<td><a href='" + link + "' target='blank'>" + previousHistory.Id + "</a></td>";
                table.InnerHtml += "<td>" + GetUserDisplayNameOrSystemUser(previousHistory.CreatedBy) + "</td>";
                table.InnerHtml += "<td>" + HttpUtility.HtmlEncode(previousHistory.FlowStep.FlowStepName) + "</td>";
                // TimeLastModified may be null for a version, and a null value leaves the cell
                // empty.
                table.InnerHtml += "<td>" + (previousHistory.TimeLastModified != null ? GetDateTimeStringByUserLocalization((DateTime)previousHistory.TimeLastModified) : "") + "</td>";

                table.InnerHtml += "</tr>";
            }

            table.InnerHtml += "</tbody>";

            return table.ToString();
        }

        /// <summary>
        /// Converts to the user's time zone, then formats with the session's user localization.
        /// These cells therefore follow the user's format, unlike the DateTime.ToString cells in
        /// the step tables.
        /// </summary>
        private string GetDateTimeStringByUserLocalization(DateTime datetime)
        {
            return SessionManager.SessionInformation.UserLocalization.GetString(LocalizeDateTimeZoneHelper.ConvertSystemTimeToUserTimeZone(datetime));
        }

        /// <summary>
        /// Redirects to the customized form/flow.
        /// </summary>
        /// <param name="customForm">The custom form.</param>
        /// <param name="routeValues">The route values.</param>
        /// <param name="defaultAction">The default Action.</param>
        /// <returns>
        /// The action result.
        /// </returns>
        private ActionResult RedirectToCustomForm(CustomFormModel customForm, RouteValueDictionary routeValues, string defaultAction)
        {
            // A tenantId route value is added only when tenants are not identified by the base
            // path of the URL. When they are, nothing is added here.
            if (!TenantResolver.Instance.AreTenantsIdentifiedByBasePathUrl())
            {
                routeValues.Add("tenantId", SessionManager.ResolveTenantId());
            }

            // Area forms may name their own controller, action and area, and each empty name falls
            // back: the controller to Flow, the action to defaultAction, the area to CustomForms.
            // For example, an area form with only AreaName set, reached from Display, goes to
            // Flow/Display in that area.
            if (customForm.IsArea)
            {
                string controller = string.IsNullOrEmpty(customForm.ControllerName) ? DefaultCustomFormController : customForm.ControllerName;
                string action = string.IsNullOrEmpty(customForm.ActionName) ? defaultAction : customForm.ActionName;

                // The guest postfix is applied after the fallback, and only to area forms. For
                // example, a guest whose form names Review is sent to ReviewAsGuest.
                if (SessionManager.IsGuest)
                {
                    action += GuestCustomFormActionPostfix;
                }

                routeValues.Add("area", string.IsNullOrEmpty(customForm.AreaName) ? DefaultCustomFormArea : customForm.AreaName);

                return RedirectToAction(action, controller, routeValues);
            }
            else
            {
                // Non-area MVC forms always go to Flow in the CustomForms area with defaultAction.
                // Their controller and action names are not read, and no guest postfix is added.
                routeValues.Add("area", DefaultCustomFormArea);

                return RedirectToAction(defaultAction, DefaultCustomFormController, routeValues);
            }
        }

        /// <summary>
        /// Redirects to the customized form/flow of the WebForms site.
        /// </summary>
        /// <param name="customForm">The custom form.</param>
        /// <returns>
        /// The action result.
        /// </returns>
        private ActionResult RedirectToWebFormsCustomForm(string customForm)
        {
            // The configured WebForms base and the path are joined by plain concatenation, so any
            // separator between them must already be on one side.
            return Redirect(FennorixSiteConfigurationSection.GetFennorixConfig().WebFormsSite + customForm);
        }
    }
}
