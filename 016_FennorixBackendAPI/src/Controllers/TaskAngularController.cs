/*
 * Endpoints the task player uses to start flows, render tasks and submit responses. Most come in
 * pairs: one for a designer session and one for guests. Guest variants use GuestUserPolicy.Deny
 * sessions and guest validation attributes. The guest render endpoint receives a GuestToken bound
 * by GuestTokenBinder, which its filter validates before the body runs. Custom-form lookups are
 * output-cached per tenant.
 */
using System;
using System.Threading.Tasks;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Forms.ListClasses;
using Fennorix.BusinessLayer.Messages.Qform;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Common;
using Fennorix.Common.Security;
using Fennorix.Backend.API.Handlers;
using Fennorix.Backend.API.Binders;
using System.Web.Http.ModelBinding;
using Qframework.BackEnd.Messages.Tasks;
using Fennorix.BusinessLayer.Messages.Qform.Flow;
using Fennorix.BusinessLayer.Messages.Qform.Tasks;
using WebApi.OutputCache.V2;

namespace Fennorix.Backend.API.Controllers
{
	public class TaskAngularController : BaseController
	{
		#region Helpers
		/// <summary>
		/// Each access to these properties constructs a new action object, so no state carries over
		/// between calls.
		/// </summary>
		private FlowAction FlowAction => new FlowAction(ActionId);
		private TaskAction TaskAction => new TaskAction(ActionId);
		private CustomFormAction CustomFormAction => new CustomFormAction(ActionId);

		#endregion	

		#region Tasks 
		[System.Web.Http.HttpPut]
		[Session(ToolOperation.Designer)]
		public StartFlowRenderInfoResponse GetNewFlowRenderInfo(NewFlowRequest req)
		{
			// Designer and guest variants call the same FlowAction method. Overload resolution on
			// the request type picks the behaviour.
			return FlowAction.GetNewFlowRenderInfoWithDataAndRoles(req);
		}

		[System.Web.Http.HttpPut]
		[Session(GuestUserPolicy.Deny)]
		public StartFlowRenderInfoResponse GetNewGuestFlowRenderInfo(NewGuestFlowRequest req)
		{
			return FlowAction.GetNewFlowRenderInfoWithDataAndRoles(req);
		}

		/// <summary>
		/// Besides the session, the filter checks the Open operation and the ActiveFlows and
		/// FlowOnlineAvailable license items before the flow starts.
		/// </summary>
		[System.Web.Http.HttpPost]
		[Session(ToolOperation.Designer)]
		[FlowValidationWithLicense(PackageOperation.Open, PackageRequestType.Primary, logLevel: 0, validateOnUserBasedLicensing: new LicenseItem[] { LicenseItem.ActiveFlows, LicenseItem.FlowOnlineAvailable })]
		public async Task<FlowResponse> StartFlow(StartFlowRequest req)
		{
			var response = await FlowAction.StartFlowAsync(req);

			return response;
		}

		[System.Web.Http.HttpPost]
		[Session(GuestUserPolicy.Deny)]
		public async Task<FlowResponse> StartFlowAsGuest(StartFlowAsGuestRequest req)
		{
			var response = await FlowAction.StartFlowAsync(req);

			return response;
		}

		[System.Web.Http.HttpPut]
		[Session(ToolOperation.Designer)]
		public TaskRenderInfoResponse GetTaskRenderInfo(TaskRenderInfoRequest req)
		{
			return TaskAction.GetTaskRenderInfo(req);
		}

		/// <summary>
		/// The filter validates the token and the Respond operation, including the EmailTasks
		/// license, before the body runs. The token is bound from the value named token.
		/// </summary>
		[System.Web.Http.HttpGet]
		[Session(GuestUserPolicy.Deny)]
		[GuestTaskTokenValidation(PackageOperation.Respond, new[] { LicenseItem.ActiveFlows, LicenseItem.FlowOnlineAvailable, LicenseItem.EmailTasks }, logLevel: (int)Qframework.Common.Logging.LogLevel.Debug)]
		public GuestTaskRenderInfoResponse GetGuestTaskRenderInfo([ModelBinder(typeof(GuestTokenBinder))]GuestToken token)
		{
			// Rebuilds the task request from the token's five identifiers, mirroring what the
			// filter built for its package check.
			var req = new GuestTaskRequest()
			{
				Email = token.Email,
				TenantId = token.TenantId,
				FlowId = token.FlowId,
				FlowStepToId = token.FlowStepToId,
				FlowStepId = token.FlowStepId
			};

			var res = TaskAction.GetGuestTaskRenderInfo(req);

			// The rendered result is transformed with the guest's email and the token's JWT.
			return TaskAction.TransformItem(res, token.Email, token.GetJwt());
		}

		[System.Web.Http.HttpPost]
		[Session(ToolOperation.Designer)]
		public async Task<RespondTaskResponse> RespondTask(RespondTaskRequest req)
		{
			var resp = await TaskAction.RespondAsync(req);
			return resp;
		}

		/// <summary>
		/// Guest responses arrive as a request body, so this uses GuestTaskValidation rather than
		/// the token-based filter.
		/// </summary>
		[System.Web.Http.HttpPost]
		[Session(GuestUserPolicy.Deny)]
		[GuestTaskValidation(PackageOperation.Respond, new[] { LicenseItem.ActiveFlows, LicenseItem.FlowOnlineAvailable, LicenseItem.EmailTasks }, logLevel: 0)]
		public async Task<RespondTaskResponse> RespondTaskAsGuest(RespondTaskAsGuestRequest req)
		{
			var resp = await TaskAction.RespondAsync(req);
			return resp;
		}

		/// <summary>
		/// Responses are cached for 60 seconds on both client and server, keyed by
		/// TenantCacheKeyGenerator. A changed form can therefore be served stale for up to a
		/// minute.
		/// </summary>
		[System.Web.Http.HttpGet]
		[Session(ToolOperation.Designer)]
		[PackageValidation(PackageOperation.GetPlayerInfo, CheckOutStatusRequired.No, PackageRequestType.Task)]
		[CacheOutput(ClientTimeSpan = 60, ServerTimeSpan = 60, CacheKeyGenerator = typeof(TenantCacheKeyGenerator))]
		public string GetTaskResponseCustomFormFromDesignerId(Guid flowId, Guid flowStepId)
		{
			return CustomFormAction.GetTaskResponseCustomFormFromDesignerIdById(flowId, flowStepId);
		}

		/// <summary>
		/// The guest variant calls the same lookup and uses the same cache settings but has no
		/// PackageValidation attribute.
		/// </summary>
		[System.Web.Http.HttpGet]
		[Session(GuestUserPolicy.Deny)]
		[CacheOutput(ClientTimeSpan = 60, ServerTimeSpan = 60, CacheKeyGenerator = typeof(TenantCacheKeyGenerator))]
		public string GetGuestTaskResponseCustomFormFromDesignerId(Guid flowId, Guid flowStepId)
		{
			return CustomFormAction.GetTaskResponseCustomFormFromDesignerIdById(flowId, flowStepId);
		}

		#endregion
	}
}
