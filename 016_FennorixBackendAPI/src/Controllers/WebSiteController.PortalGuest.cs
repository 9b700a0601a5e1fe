using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.ModelBinding;
using Fennorix.Backend.API.Binders;
using Fennorix.Backend.API.Filters;
using Fennorix.Backend.API.Handlers;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Fennorix.Common.Security;
using Newtonsoft.Json.Linq;
using Qframework.Common;
using Qframework.Common.Security;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The portal's guest operations: a guest has no session, the token of the guest's task (or
    /// of the waiting steps) names the tenant, the flow and the task. A task's render info and a
    /// guest's response keep the checks and licence items of the task site's (TaskAngular) guest
    /// operations, a guest's start those of the portal's start; a template version not open to
    /// guests refuses a guest's start.
    /// </summary>
    public partial class WebSiteController
    {
        [HttpPut]
        [Session(GuestUserPolicy.Deny)]
        [GuestTokenRequestValidation(PackageOperation.Respond, LicenseItem.ActiveFlows, LicenseItem.FlowOnlineAvailable, LicenseItem.EmailTasks)]
        public TaskMessage GetGuestTaskRenderInfo(GuestTokenRequest req)
        {
            return TaskAction.GetGuestTask(new GuestToken(req.Token));
        }

        [HttpGet]
        [Session(GuestUserPolicy.Deny)]
        public CustomFormMessage GetGuestTaskResponseCustomForm(string token)
        {
            GuestToken guest = ReadGuestToken(token, true);
            return CustomFormAction.GetTaskResponseCustomFormById(guest.FlowId, guest.FlowStepId);
        }

        [HttpGet]
        [Session(GuestUserPolicy.Deny)]
        public bool DoesGuestTaskRequire2FA(string token)
        {
            return ReadGuestToken(token, false).Is2FARequired();
        }

        [HttpPut]
        [Session(GuestUserPolicy.Deny)]
        public string RequestGuestTask2FA(GuestTokenRequest req)
        {
            return TaskAction.RequestGuestTask2FA(ReadGuestToken(req.Token, false));
        }

        [HttpPut]
        [Session(GuestUserPolicy.Deny)]
        public GuestTask2FAValidationResponse ValidateGuestTask2FA(GuestTask2FAValidationRequest req)
        {
            return TaskAction.ValidateGuestTask2FA(ReadGuestToken(req.Token, false), req.Hotp);
        }

        [HttpPut]
        [Session(GuestUserPolicy.Deny)]
        public FlowMessage GetNewGuestFlowRenderInfo(NewFlowRequest req)
        {
            return FlowAction.GetNewGuestFlow(req);
        }

        [HttpPost]
        [Session(GuestUserPolicy.Deny)]
        [FlowValidationWithLicense(PackageOperation.Open, PackageRequestType.Primary, logLevel: 0, validateOnUserBasedLicensing: new LicenseItem[] { LicenseItem.ActiveFlows, LicenseItem.FlowOnlineAvailable })]
        public Task<FlowResponse> StartFlowAsGuest(FlowMessage req)
        {
            return FlowAction.StartFlowAsGuestAsync(req);
        }

        [HttpPost]
        [Session(GuestUserPolicy.Deny)]
        [GuestRequestValidation(PackageOperation.Respond, LicenseItem.ActiveFlows, LicenseItem.FlowOnlineAvailable, LicenseItem.EmailTasks)]
        public Task RespondAsGuest(GuestTaskMessage req)
        {
            return TaskAction.RespondAsGuestAsync(req);
        }

        [HttpPost]
        [Session(GuestUserPolicy.Deny)]
        [GuestRequestValidation(PackageOperation.Respond, LicenseItem.ActiveFlows, LicenseItem.FlowOnlineAvailable, LicenseItem.EmailTasks)]
        public Task<RespondEmailTaskResponse> GuestRespondEmailTask(GuestRespondEmailTaskRequest req)
        {
            return TaskAction.GuestRespondEmailTaskAsync(req);
        }

        [HttpPut]
        [Session(GuestUserPolicy.Deny)]
        public void SetGuestActionToAsRead(JObject req)
        {
            TaskAction.SetGuestActionToAsRead(ReadGuestToken((string)req["Token"], true), (Guid)req["ActionId"], (Guid)req["ActionToId"]);
        }

        /// <summary>
        /// Ends the flow's waiting steps of the token's template step (those that wait for the
        /// guest's external signature).
        /// </summary>
        [HttpPut]
        [Session(GuestUserPolicy.Deny)]
        public void FinalizeWaitingStepsAsGuest([ModelBinder(typeof(FinalizeWaitingStepsTokenBinder))] FinalizeWaitingStepsToken token)
        {
            if (token == null || token.TenantId == Guid.Empty || token.FlowId == Guid.Empty || token.TemplateStepId == Guid.Empty)
                throw new InvalidTokenException();
            PipelineVariablesHelper.GetVariables(Request)["TenantId"] = token.TenantId.ToString();
            FinalizeWaitingSteps(new FlowStepOperationRequest(token.FlowId) { TemplateStepId = token.TemplateStepId });
        }

        /// <summary>
        /// The guest's token, signed and unexpired, naming its task and guest, whose tenant becomes
        /// the call's; valid (its second factor done where it asks for one) unless that is what
        /// the call is about.
        /// </summary>
        private GuestToken ReadGuestToken(string jwt, bool requireValid)
        {
            if (string.IsNullOrEmpty(jwt))
                throw new InvalidTokenException();
            var token = new GuestToken(jwt);
            if (requireValid)
                GuestTaskValidationHandler.ValidateToken(token, ActionContext);
            else if (token.TenantId == Guid.Empty || token.FlowId == Guid.Empty || token.FlowStepToId == Guid.Empty || string.IsNullOrEmpty(token.Email))
                throw new InvalidTokenException();
            PipelineVariablesHelper.GetVariables(Request)["TenantId"] = token.TenantId.ToString();
            return token;
        }

        /// <summary>
        /// The task site's guest token validation for a call whose body carries the token
        /// (GuestTokenRequest) instead of its query.
        /// </summary>
        private sealed class GuestTokenRequestValidationAttribute : GuestTaskTokenValidationAttribute
        {
            public GuestTokenRequestValidationAttribute(PackageOperation packageOperation, params LicenseItem[] licenseItems)
                : base(packageOperation, licenseItems)
            {
            }

            public override void OnActionExecuting(HttpActionContext actionContext)
            {
                var request = actionContext.ActionArguments.Values.OfType<GuestTokenRequest>().FirstOrDefault();
                if (request == null || string.IsNullOrEmpty(request.Token))
                    throw new InvalidTokenException();
                actionContext.ActionArguments["guestToken"] = new GuestToken(request.Token);
                base.OnActionExecuting(actionContext);
            }
        }

        /// <summary>
        /// The guest task validation of a request that carries its token: the request's guest,
        /// tenant and task (unpacked from the token where the request holds only the token) must
        /// be the token's.
        /// </summary>
        private sealed class GuestRequestValidationAttribute : GuestTaskValidationAttribute
        {
            public GuestRequestValidationAttribute(PackageOperation packageOperation, params LicenseItem[] licenseItems)
                : base(packageOperation, licenseItems)
            {
            }

            public override void OnActionExecuting(HttpActionContext actionContext)
            {
                foreach (object argument in actionContext.ActionArguments.Values)
                {
                    (argument as GuestRespondEmailTaskRequest)?.UnpackToken();
                    (argument as GuestDocumentDataRequest)?.UnpackToken();
                    var withToken = argument as IWithToken;
                    if (withToken != null && !withToken.GetTokenContent().IsTokenValid(withToken.Token))
                        throw new InvalidTokenException();
                }
                base.OnActionExecuting(actionContext);
            }
        }
    }
}
