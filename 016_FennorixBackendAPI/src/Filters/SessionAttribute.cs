/*
 * Authorizes a Web API call before its action runs by looking up the session named in a header and
 * copying its identity into the request's pipeline variables, or, for a guest-policy call, only
 * the tenant named in another header. A refused call gets its Response set, which ends the
 * pipeline with 401 or 403 before the action runs.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.Backend.API.Handlers;
using Fennorix.Common;
using Qframework.BackEnd.Messages.Security;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Common.Properties;

namespace Fennorix.Backend.API.Filters
{
    /// <summary>
    /// Reads the session of the request's SessionId header into the request's pipeline variables
    /// (SessionId, UserId, TenantId), which the business actions read. With tool operations the
    /// session is required and must hold each of them for its tool; with a guest user policy the
    /// call may come without a session, for the tenant of its TenantId header.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, AllowMultiple = false)]
    public class SessionAttribute : AuthorizationFilterAttribute
    {
        public const string SessionIdHeader = "SessionId";
        public const string TenantIdHeader = "TenantId";

        private readonly ToolOperation[] toolOperations;
        private readonly GuestUserPolicy? guestUserPolicy;

        public SessionAttribute(params ToolOperation[] toolOperations)
        {
            this.toolOperations = toolOperations;
        }

        public SessionAttribute(GuestUserPolicy guestUserPolicy)
        {
            this.guestUserPolicy = guestUserPolicy;
            // With an empty list the later tool-operation check passes for any session.
            toolOperations = new ToolOperation[0];
        }

        public override void OnAuthorization(HttpActionContext actionContext)
        {
            var request = actionContext.Request;
            var variables = PipelineVariablesHelper.GetVariables(request);
            var sessionId = PipelineVariablesHelper.GetHeaderGuid(request, SessionIdHeader);
            // With policy Deny a sent SessionId is ignored, so the call always runs as a guest.
            if (sessionId == Guid.Empty || guestUserPolicy == GuestUserPolicy.Deny)
            {
                // Only the tool-operation constructor leaves the policy null, so those calls
                // without a session get 401.
                if (guestUserPolicy == null)
                {
                    actionContext.Response = request.CreateErrorResponse(HttpStatusCode.Unauthorized, Resources.SessionExpired);
                    return;
                }

                // This branch sets no SessionId or UserId, only the tenant from the header's Guid.
                variables["TenantId"] = PipelineVariablesHelper.GetHeaderGuid(request, TenantIdHeader).ToString();
                return;
            }

            SessionResponse session;
            try
            {
                // An expired session becomes 401 with its own message, and other exceptions
                // propagate.
                session = new SessionAction(PipelineVariablesHelper.GetActionId(request)).GetSessionInfo(sessionId);
            }
            catch (SessionExpiredException ex)
            {
                actionContext.Response = request.CreateErrorResponse(HttpStatusCode.Unauthorized, ex.Message);
                return;
            }

            // The descriptor holds operations by name, so [Session(ToolOperation.EditSettings)]
            // needs "EditSettings" in it.
            if (toolOperations.Any(operation => !session.SecurityDescriptor.Contains(operation.ToString())))
            {
                actionContext.Response = request.CreateErrorResponse(HttpStatusCode.Forbidden, Resources.AccessDenied);
                return;
            }

            // These variables are set only after every check passes.
            variables["SessionId"] = session.SessionId.ToString();
            variables["UserId"] = session.UserId.ToString();
            variables["TenantId"] = session.TenantId.ToString();
        }
    }
}
