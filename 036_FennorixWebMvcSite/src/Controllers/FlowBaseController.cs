/*
 * Serves the workflow screens: starting a flow from a template as a signed-in user or as a guest,
 * showing and editing a flow, and showing and answering a task. GET actions load a model through
 * FlowActions and pick a view with GetCustomFormView. When the custom form comes from the
 * designer, they instead render an iframe page whose address comes from TaskAngularUrlBuilder.
 * POST actions go through the protected helpers, build a DisplayMessageBoxModel, store it in
 * TempData under "ConfirmationMessageModel" and redirect to GuestResult or
 * DisplayConfirmationMessage, which read it back. On failure, the exception message goes into
 * TempData "TypeMsg"/"Msg" and the posted model is shown again in its form view.
 */
using Fennorix.Common;
using Fennorix.Common.Constants;
using Fennorix.Common.Enums;
using Fennorix.Web.Mvc.Business.Actions;
using Fennorix.Web.Mvc.Helpers;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.Site.Areas.CustomForms.ViewModels;
using Fennorix.Web.Mvc.Site.Handlers;
using Fennorix.Web.Mvc.Site.Helpers;
using Fennorix.Web.Mvc.Site.Models;
using Fennorix.Web.Mvc.Site.Properties;
using Fennorix.Web.Mvc.Site.ViewModels;
using Qframework.Common.Exceptions;
using Qframework.WebStandard.Authentication.Attributes;
using Qframework.Web.Mvc;
using Qframework.Web.Shared.Resources;
using System;
using System.Net;
using System.Threading.Tasks;
using System.Web.Caching;
using System.Web.Mvc;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    /// <summary>
    /// Abstract base for flow controllers; most actions are virtual, so a subclass can replace one
    /// screen and keep the rest of the start, respond and confirm chain.
    /// </summary>
    [AvoidRedirectAuthorize]
    public abstract class FlowBaseController : FennorixController
    {
        #region StartFlow

        /// <summary>
        /// Loads a blank flow for the template and looks up its start form. A designer form
        /// switches to the iframe view with a start URL for the template; any other form loads the
        /// blank flow model again before rendering. An ObjectNotFoundException from any of these
        /// calls becomes a FunctionalException with the not-published message, and other exceptions
        /// propagate unchanged.
        /// </summary>
        [HttpGet, RequireRequestValue(ReqParam.TemplateId)]
        public virtual async Task<ActionResult> Start(Guid templateId, Guid? versionId)
        {
            try
            {
                var model = await GetNewFlow(templateId, versionId);

                var customForm = await FlowActions.GetStartFlowCustomFormAsync(templateId, versionId);
                var view = GetCustomFormView(customForm, CustomForms.StartFlow, ActionNames.Start);

                if (customForm != null && customForm.IsFromDesigner)
                {
                    view = ViewNames.StartCustomFormFromDesigner;
                    ViewBag.IframeUrl = TaskAngularUrlBuilder.ForStartFlow(templateId);
                }
                else
                {
                    model = await GetNewFlow(templateId, versionId);
                }

                return View(view, model);
            }
            catch (ObjectNotFoundException)
            {
                throw new FunctionalException(Resources.TheTemplateDoesNotExistOrHasNotBeenPublishedYet);
            }
        }

        /// <summary>
        /// Unlike the signed-in Start, errors here never propagate. They are turned into a redirect
        /// to GuestErrorResult, carrying the message in TempData "ErrorMessage" and the resolved
        /// tenant id.
        /// </summary>
        [HttpGet]
        [GuestPolicy(GuestUserPolicy.AlwaysRequired)]
        public virtual async Task<ActionResult> StartAsGuest(Guid templateId, Guid? versionId)
        {
            try
            {
                var customForm = await FlowActions.GetStartFlowCustomFormAsync(templateId, versionId);
                var view = GetCustomFormView(customForm, CustomForms.StartFlow, ActionNames.Start);
                // The designer branch returns before any guest flow model is built, so that view
                // receives no model and relies only on ViewBag.IframeUrl.
                if (customForm != null && customForm.IsFromDesigner)
                {
                    view = ViewNames.StartCustomFormFromDesigner;
                    ViewBag.IframeUrl = TaskAngularUrlBuilder.ForStartFlowAsGuest(templateId);
                    return View(view);
                }

                var model = await GetNewGuestFlow(templateId, versionId);

                return View(view, model);
            }
            catch (ObjectNotFoundException)
            {
                TempData["ErrorMessage"] = Resources.TheTemplateDoesNotExistOrHasNotBeenPublishedYet;
                return RedirectToAction(ActionNames.GuestErrorResult, new { view = ActionNames.GuestErrorResult, tenantId = SessionManager.ResolveTenantId() });
            }
            catch (Exception ex)
            {
                TempData["ErrorMessage"] = ex.Message;
                return RedirectToAction(ActionNames.GuestErrorResult, new { view = ActionNames.GuestErrorResult, tenantId = SessionManager.ResolveTenantId() });
            }

        }

        #endregion

        /// <summary>
        /// Renders an already started flow in whatever view name the caller passes; no default view
        /// or custom form lookup is applied here.
        /// </summary>
        [RequireRequestValue(ReqParam.FlowId)]
        public virtual async Task<ActionResult> Start(Guid flowId, string view)
        {
            var model = await GetStartedFlow(flowId);
            return View(view, model);
        }

        [HttpPost]
        public virtual async Task<ActionResult> Start(FlowModel flow, bool? useEmptyLayout)
        {
            // A missing useEmptyLayout value is treated as false, so the normal layout is used.
            return await StartFlow(flow, useEmptyLayout ?? false);
        }

        [HttpPost]
        [GuestPolicy(GuestUserPolicy.AlwaysRequired)]
        public virtual async Task<ActionResult> StartAsGuest(GuestFlowModel flow, bool useEmptyLayout = false)
        {
            try
            {
                // A null token is sent as an empty string, so validation still runs and decides
                // the outcome rather than failing on null.
                await ReCAPTCHAHelper.ValidateReCAPTCHA(flow.ReCAPTCHAToken ?? string.Empty);
            }
            catch
            {
                // Any exception from validation counts as a failed check. The form is redisplayed
                // with the posted data and the flow is not started.
                TempData["TypeMsg"] = "error";
                TempData["Msg"] = Resources.CheckTheReCAPTCHABoxToContinue;
                var customForm = await FlowActions.GetStartFlowCustomFormAsync(flow.TemplateId, flow.VersionId);
                var view = GetCustomFormView(customForm, CustomForms.StartFlow, ActionNames.Start);

                return View(view, flow);
            }

            return await StartFlow(flow, useEmptyLayout);
        }

        /// <summary>
        /// Shared by both start POSTs. StartFlowAndGetSimpleData decides between the guest start
        /// and the normal start from the runtime type of the model. DisplayFlowStarted is called
        /// directly as a method, so its redirect becomes this action's result. An exception thrown
        /// there is caught below just like a failed start.
        /// </summary>
        private async Task<ActionResult> StartFlow(FlowModel flow, bool useEmptyLayout)
        {
            try
            {
                var simpleFlowModel = await StartFlowAndGetSimpleData(flow);
                // Copies the ids and the configured confirmation text from the start result. The
                // tenant id is added so a guest redirect can carry it.
                DisplayFlowStartedModel model = new DisplayFlowStartedModel
                {
                    FlowId = simpleFlowModel.FlowId,
                    FlowCorrelativeId = simpleFlowModel.FlowCorrelativeId,
                    VersionId = simpleFlowModel.VersionId,
                    ConfirmationMessage = simpleFlowModel.ConfirmationMessageToUser,
                    UseEmptyLayout = useEmptyLayout,
                    TenantId = SessionManager.ResolveTenantId()
                };
                return await DisplayFlowStarted(model);
            }
            catch (Exception ex)
            {
                TempData["TypeMsg"] = "error";
                TempData["Msg"] = ex.Message;
                var customForm = await FlowActions.GetStartFlowCustomFormAsync(flow.TemplateId, flow.VersionId);
                var view = GetCustomFormView(customForm, CustomForms.StartFlow, ActionNames.Start);
                return View(view, flow);
            }
        }


        [HttpPost]
        public async Task<ActionResult> DisplayFlowStarted(DisplayFlowStartedModel model)
        {
            // A configured confirmation text is HTML-encoded and shown as is. Otherwise the
            // message is built from two resources, with "{0}" in the second replaced by the
            // correlative id. For example, id 42 gives "<started text>. <id text with 42>.".
            string message = !string.IsNullOrWhiteSpace(model.ConfirmationMessage)
                ? WebUtility.HtmlEncode(model.ConfirmationMessage)
                : Resources.YouHaveStartedTheFlowCorrectly +
                  ". " + Resources.ItsCorrelativeIdIs
                                              .Replace("{0}", model.FlowCorrelativeId.ToString())
                  + ".";

            DisplayMessageBoxModel boxModel = new DisplayMessageBoxModel
            {
                Title = Resources.FlowStarted,
                Message = message
            };

            // Guests go to GuestResult with the tenant id and layout flag. They never get the link
            // to the flow, because the package check below is skipped for them.
            if (SessionManager.IsGuest)
            {
                TempData["ConfirmationMessageModel"] = boxModel;
                return RedirectToAction("GuestResult", new { type = ConfirmationMessageType.FlowStarted, tenantId = model.TenantId, useEmptyLayout = model.UseEmptyLayout });
            }

            // A signed-in user gets a link to Flow/Display only when the package allows
            // ViewSelfFlow for this version.
            var operationAllowed = await PackageActions.IsOperationAllowedAsync(PackageOperation.ViewSelfFlow, model.VersionId);
            if (operationAllowed)
            {
                boxModel.Url = Url.Action("Display", "Flow", new { area = "", flowId = model.FlowId });
                boxModel.UrlMessage = Resources.ViewFlow;
            }

            // Stored in TempData so the box survives the redirect. DisplayConfirmationMessage
            // falls back to a generic box if the entry is missing.
            TempData["ConfirmationMessageModel"] = boxModel;

            return RedirectToAction("DisplayConfirmationMessage",
                new { type = ConfirmationMessageType.FlowStarted, useEmptyLayout = model.UseEmptyLayout });
        }


        /// <summary>
        /// Same logic as DisplayFlowStarted, exposed under the guest policy and the guest error
        /// handler.
        /// </summary>
        [HttpPost]
        [GuestPolicy(GuestUserPolicy.AlwaysRequired)]
        [GuestErrorHandler]
        public async Task<ActionResult> DisplayGuestFlowStarted(DisplayFlowStartedModel model)
        {
            return await DisplayFlowStarted(model);
        }


        #region DisplayFlow

        [HttpGet]
        public virtual async Task<ActionResult> Display(Guid flowId)
        {
            // There is no designer branch here; the flow form always renders through
            // GetCustomFormView with the loaded model.
            var model = await GetFlow(flowId);
            var customForm = await FlowActions.GetFlowCustomFormAsync(flowId);
            var view = GetCustomFormView(customForm, CustomForms.FlowForm, ActionNames.Display);

            return View(view, model);
        }

        #endregion

        #region EditFlow

        [HttpGet]
        public virtual async Task<ActionResult> Edit(Guid flowId)
        {
            var model = await GetEditFlow(flowId);

            var customForm = await FlowActions.GetFlowEditCustomFormAsync(flowId);
            // The default form key is the literal "FlowEditForm", not a CustomForms constant, and
            // the same literal is repeated in the POST error path.
            var view = GetCustomFormView(customForm, "FlowEditForm", ActionNames.Edit);

            return View(view, model);
        }

        [HttpPost]
        public virtual async Task<ActionResult> Edit(FlowModel flow, bool? useEmptyLayout)
        {
            try
            {
                await EditFlow(flow);

                // A null or false useEmptyLayout leads to a redirect to Display with a success
                // message in TempData. Only an explicit true returns the "Result" view, with an OK
                // result and the flow id as Data.
                if (!useEmptyLayout.HasValue || !useEmptyLayout.Value)
                {
                    TempData["TypeMsg"] = "success";
                    TempData["Msg"] = Resources.YouHaveEditedTheFlowCorrectly;
                    return Redirect(Url.Action("Display", new { area = "", flowId = flow.FlowId }));
                }

                return View("Result", new JsonResultViewModel
                {
                    Result = JsonResultType.OK,
                    Message = Resources.YouHaveEditedTheFlowCorrectly,
                    Data = flow.FlowId
                });
            }
            catch (Exception ex)
            {
                TempData["TypeMsg"] = "error";
                TempData["Msg"] = ex.Message;
                var customForm = await FlowActions.GetFlowEditCustomFormAsync(flow.FlowId);
                var view = GetCustomFormView(customForm, "FlowEditForm", ActionNames.Edit);
                return View(view, flow);
            }
        }

        #endregion

        #region DisplayTask

        [HttpGet]
        public virtual async Task<ActionResult> DisplayTask(Guid flowId, Guid taskId, Guid taskToId)
        {
            // Stays null for designer forms, where the iframe loads the task itself; only a
            // non-designer form gets the task model.
            TaskModel model = null;
            var customForm = await FlowActions.GetTaskCustomFormAsync(flowId, taskId, taskToId);
            var view = GetCustomFormView(customForm, CustomForms.TaskResponse, ActionNames.DisplayTask);

            if (customForm != null && customForm.IsFromDesigner)
            {
                view = ViewNames.DisplayTaskCustomFormFromDesigner;
                ViewBag.IframeUrl = TaskAngularUrlBuilder.ForDisplayTask(flowId, taskId, taskToId);
            }
            else
            {
                model = await GetTask(flowId, taskId, taskToId);
            }

            return View(view, model);
        }

        [HttpPost]
        public virtual async Task<ActionResult> DisplayTask(TaskModel task, bool? useEmptyLayout)
        {
            try
            {
                // RespondTask sends a GuestTaskModel to the guest response call and any other
                // TaskModel to the normal one.
                var simpleTaskModel = await RespondTask(task);
                DisplayTaskRespondedModel model = new DisplayTaskRespondedModel
                {
                    ConfirmationMessage = simpleTaskModel.ConfirmationMessageToUser,
                    SelectedOption = task.TaskResponse.GetSelectedOption().Text,
                    Subject = task.TaskSubject.Value,
                    VersionId = task.VersionId,
                    FlowId = task.FlowId,
                    UseEmptyLayout = useEmptyLayout ?? false,
                    TenantId = SessionManager.ResolveTenantId()
                };

                return await DisplayTaskResponded(model);
            }
            catch (Exception ex)
            {
                TempData["TypeMsg"] = "error";
                TempData["Msg"] = ex.Message;
                // The posted FlowStepId and FlowStepToId serve as the task id and target id when
                // the form is looked up again for redisplay.
                var customForm = await FlowActions.GetTaskCustomFormAsync(task.FlowId, task.FlowStepId, task.FlowStepToId);
                var view = GetCustomFormView(customForm, CustomForms.TaskResponse, ActionNames.DisplayTask);
                return View(view, task);
            }
        }

        /// <summary>
        /// The layout flag is always false here. On failure, the form is found again by the guest
        /// token instead of by the flow and step ids.
        /// </summary>
        [HttpPost]
        [GuestErrorHandler]
        [GuestPolicy(GuestUserPolicy.AlwaysRequired)]
        public virtual async Task<ActionResult> DisplayTaskAsGuest(GuestTaskModel task)
        {
            try
            {
                var simpleTaskModel = await RespondTask(task);
                DisplayTaskRespondedModel model = new DisplayTaskRespondedModel
                {
                    ConfirmationMessage = simpleTaskModel.ConfirmationMessageToUser,
                    SelectedOption = task.TaskResponse.GetSelectedOption().Text,
                    Subject = task.TaskSubject.Value,
                    VersionId = task.VersionId,
                    FlowId = task.FlowId,
                    UseEmptyLayout = false,
                    TenantId = SessionManager.ResolveTenantId()
                };

                return await DisplayTaskResponded(model);
            }
            catch (Exception ex)
            {
                TempData["TypeMsg"] = "error";
                TempData["Msg"] = ex.Message;
                var customForm = await FlowActions.GetGuestTaskCustomForm(task.Token);
                var view = GetCustomFormView(customForm, CustomForms.TaskResponse, ActionNames.DisplayTask);
                return View(view, task);
            }
        }

        [HttpPost]
        public async Task<ActionResult> DisplayTaskResponded(DisplayTaskRespondedModel model)
        {
            // Uses the configured text if there is one; otherwise builds a sentence from the
            // chosen option and the task subject.
            var confirmationMessage = GetTaskConfirmationMessage(model.ConfirmationMessage,
                model.SelectedOption, model.Subject);
            DisplayMessageBoxModel boxModel = new DisplayMessageBoxModel()
            {
                Title = Resources.ResponseSent,
                Message = confirmationMessage
            };

            // The guest redirect passes the tenant id but no layout flag, unlike the one in
            // DisplayFlowStarted.
            if (SessionManager.IsGuest)
            {
                TempData["ConfirmationMessageModel"] = boxModel;
                return RedirectToAction("GuestResult", new
                {
                    type = ConfirmationMessageType.TaskResponded,
                    tenantId = model.TenantId
                });
            }

            // The same ViewSelfFlow package rule as for a started flow decides whether a link to
            // the flow is offered.
            var operationAllowed = await PackageActions.IsOperationAllowedAsync(PackageOperation.ViewSelfFlow, model.VersionId);
            if (operationAllowed)
            {
                boxModel.Url = Url.Action("Display", "Flow", new { area = "", flowId = model.FlowId });
                boxModel.UrlMessage = Resources.ViewFlow;
            }

            TempData["ConfirmationMessageModel"] = boxModel;

            return RedirectToAction("DisplayConfirmationMessage",
                new { type = ConfirmationMessageType.TaskResponded, useEmptyLayout = model.UseEmptyLayout});
        }

        /// <summary>
        /// Same logic as DisplayTaskResponded, exposed under the guest policy and the guest error
        /// handler.
        /// </summary>
        [HttpPost]
        [GuestPolicy(GuestUserPolicy.AlwaysRequired)]
        [GuestErrorHandler]
        public async Task<ActionResult> DisplayGuestTaskResponded(DisplayTaskRespondedModel model)
        {
            return await DisplayTaskResponded(model);
        }

        private string GetTaskConfirmationMessage(string confirmationMessage, string selectedOption, string subject)
        {
            // A configured message is encoded in full, so any markup in it shows as text.
            if (!string.IsNullOrEmpty(confirmationMessage))
                return WebUtility.HtmlEncode(confirmationMessage);
            var safeSelectedOption = "<b>" + WebUtility.HtmlEncode(selectedOption) + "</b>";
            var safeSubject = "<b>" + WebUtility.HtmlEncode(subject) + "</b>";
            return string.Format(Resources.YouHaveRespondedXToTaskY, safeSelectedOption, safeSubject);
        }

        [HttpGet]
        [GuestPolicy(GuestUserPolicy.AlwaysRequired)]
        [RequireRequestValue(ReqParam.Token)]
        [GuestErrorHandler]
        public virtual async Task<ActionResult> DisplayTaskAsGuest(string token)
        {
            // A single call by token returns the task's custom form, ids and email. In the
            // designer case these feed the iframe URL, and the model is passed to the view as
            // well.
            var model = await FlowActions.GetGuestTaskRenderInfoAsync(token);
            if (model.CustomForm != null && model.CustomForm.IsFromDesigner)
            {
                var view = ViewNames.DisplayTaskCustomFormFromDesigner;
                ViewBag.IframeUrl = TaskAngularUrlBuilder.ForDisplayTaskAsGuest(model.FlowId, model.FlowStepId, model.FlowStepToId, token, model.Email);
                return View(view, model);
            }

            var customForm = GetCustomFormView(model.CustomForm, CustomForms.TaskResponse,
                ActionNames.DisplayTask);

            return View(customForm, model);
        }

        [Obsolete("Kept for compatibility with old tasks, should not be modified. Use \"DisplayTaskAsGuest\" instead.")]
        [HttpGet]
        [GuestPolicy(GuestUserPolicy.AlwaysRequired)]
        public async Task<ActionResult> DisplayGuestTask(string token)
        {
            // Delegates to DisplayTaskAsGuest, so any change there also affects this older entry
            // point.
            return await DisplayTaskAsGuest(token);
        }
        #endregion

        #region GuestResult

        [HttpGet]
        [GuestPolicy(GuestUserPolicy.AlwaysRequired)]
        public virtual ActionResult GuestResult(ConfirmationMessageType type)
        {
            DisplayMessageBoxModel boxModel;
            // Reading the entry marks it for removal at the end of the request, so a reload shows
            // the generic fallback box instead.
            if (TempData.ContainsKey("ConfirmationMessageModel"))
            {
                boxModel = (DisplayMessageBoxModel)TempData["ConfirmationMessageModel"];
            }
            else
            {
                // The fallback is chosen by type: FlowStarted gets the flow-started texts, and
                // every other type gets the response-sent texts with no link.
                boxModel = new DisplayMessageBoxModel
                {
                    Title = type == ConfirmationMessageType.FlowStarted ? Resources.FlowStarted : Resources.ResponseSent,
                    Message = type == ConfirmationMessageType.FlowStarted
                        ? Resources.YouHaveStartedTheFlowCorrectly
                        : Resources.YouHaveAnsweredItCorrectly,
                    Url = null,
                    UrlMessage = null
                };
            }


            return View(ViewNames.DisplayMessageBox, boxModel);
        }

        [HttpGet]
        [GuestPolicy(GuestUserPolicy.AlwaysRequired)]
        public virtual ActionResult GuestErrorResult(string view, Guid tenantId)
        {
            // Uses the message left by the redirecting action, or a generic error text when none
            // is present.
            string message = TempData.ContainsKey("ErrorMessage") ? (string)TempData["ErrorMessage"] : Resources.AnErrorOcurred;
            // A null view name falls back to "GuestErrorResult". The model is a
            // JsonResultViewModel with an Error result.
            return View(view ?? "GuestErrorResult", new JsonResultViewModel() { Result = JsonResultType.Error, Message = message });
        }


        /// <summary>
        /// The signed-in counterpart of GuestResult, with the same TempData lookup and the same
        /// fallback box.
        /// </summary>
        public ActionResult DisplayConfirmationMessage(ConfirmationMessageType type, bool useEmptyLayout)
        {
            DisplayMessageBoxModel boxModel;
            if (TempData.ContainsKey("ConfirmationMessageModel"))
            {
                boxModel = (DisplayMessageBoxModel)TempData["ConfirmationMessageModel"];
            }
            else
            {
                boxModel = new DisplayMessageBoxModel
                {
                    Title = type == ConfirmationMessageType.FlowStarted ? Resources.FlowStarted : Resources.ResponseSent,
                    Message = type == ConfirmationMessageType.FlowStarted
                        ? Resources.YouHaveStartedTheFlowCorrectly
                        : Resources.YouHaveAnsweredItCorrectly,
                    Url = null,
                    UrlMessage = null
                };
            }
            return View(ViewNames.DisplayMessageBox, boxModel);
        }



        #endregion
        #region Initialize Actions

        /// <summary>
        /// Thin wrappers over FlowActions so subclasses can reuse or override the data calls while
        /// keeping the actions above.
        /// </summary>
        protected async Task<FlowModel> GetNewFlow(Guid templateId, Guid? versionId)
        {
            return await FlowActions.GetNewFlowAsync(templateId, versionId);
        }

        protected async Task<GuestFlowModel> GetNewGuestFlow(Guid templateId, Guid? versionId)
        {
            return await FlowActions.GetNewGuestFlowAsync(templateId, versionId);
        }

        protected async Task<FlowModel> GetStartedFlow(Guid flowId)
        {
            return await FlowActions.GetStartedFlowRenderInfo(flowId);
        }

        /// <summary>
        /// Performs the same non-guest start as StartFlowAndGetSimpleData's normal branch, but
        /// keeps only the new flow's id.
        /// </summary>
        [Obsolete("try to use StartFlowAndGetSimpleData")]
        protected async Task<Guid> StartFlow(FlowModel flow)
        {
            var simpleFlowModel = await FlowActions.StartFlow(flow);
            return simpleFlowModel.FlowId;
        }

        protected async Task<SimpleFlowModel> StartFlowAndGetSimpleData(FlowModel flow)
        {
            // The runtime type decides the path: a GuestFlowModel posted by StartAsGuest uses the
            // guest start, and anything else uses the normal start.
            var guestFlow = flow as GuestFlowModel;
            if (guestFlow != null)
                return await FlowActions.StartFlowAsGuest(guestFlow);
            return await FlowActions.StartFlow(flow);
        }

        protected async Task EditFlow(FlowModel flow)
        {
            await FlowActions.EditFlow(flow);
        }

        protected async Task<FlowModel> GetFlow(Guid flowId)
        {
            return await FlowActions.GetFlow(flowId);
        }

        protected async Task<FlowModel> GetEditFlow(Guid flowId)
        {
            return await FlowActions.GetFlowEditFormAsync(flowId);
        }

        protected async Task<TaskModel> GetTask(Guid flowId, Guid taskId, Guid taskToId)
        {
            return await FlowActions.GetTaskRenderInfoAsync(flowId, taskId, taskToId);
        }

        protected async Task<RespondedTaskModel> RespondTask(TaskModel task)
        {
            // As with flows, a GuestTaskModel is answered through the guest call and any other
            // task through the normal one.
            var guestTask = task as GuestTaskModel;
            if (guestTask != null)
                return await FlowActions.RespondGuestTask(guestTask);
            return await FlowActions.RespondTask(task);
        }
        #endregion

        /// <summary>
        /// A null form is replaced by the default form for the given key, and that default must not
        /// be null or reading ViewName throws. An empty ViewName falls back to the action name, so
        /// a default form without a view name renders the action's own view. The chosen name is
        /// also written to TempData "view" on every call.
        /// </summary>
        private string GetCustomFormView(CustomFormModel customForm, string defaultCustomForm, string actionName)
        {
            if (customForm == null)
                customForm = ModelHelper.GetDefaultCustomForm(defaultCustomForm);

            var view = string.IsNullOrEmpty(customForm.ViewName) ? actionName : customForm.ViewName;
            TempData["view"] = view;
            return view;
        }
    }
}
