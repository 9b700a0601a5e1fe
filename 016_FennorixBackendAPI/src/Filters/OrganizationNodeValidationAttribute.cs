using System;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.Backend.API.Handlers;
using Fennorix.Common;
using Qframework.Common.Properties;

namespace Fennorix.Backend.API.Filters
{
    /// <summary>
    /// Refuses a session's user whose roles do not allow the operation on the organization node
    /// the call names (in its query string or its request's body), or on a node above it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class OrganizationNodeValidationAttribute : ActionFilterAttribute
    {
        private readonly OrganizationNodeOperation operation;
        private readonly OrganizationNodeRequestType requestType;
        private readonly OrganizationNodeIdPosition idPosition;

        public OrganizationNodeValidationAttribute(OrganizationNodeOperation operation, OrganizationNodeRequestType requestType, OrganizationNodeIdPosition idPosition)
        {
            this.operation = operation;
            this.requestType = requestType;
            this.idPosition = idPosition;
        }

        /// <summary>
        /// Several of these may stack on one method, and each checks its own operation.
        /// </summary>
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            // A Reserved position or a None request type skips the check entirely.
            if (idPosition == OrganizationNodeIdPosition.Reserved || requestType == OrganizationNodeRequestType.None)
                return;
            var nodeId = RequestItemHelper.FindId(actionContext, "nodeId", "organizationNodeId", "parentNodeId");
            // A call naming no node passes unchecked.
            if (nodeId == Guid.Empty)
                return;
            // The descriptor lists the operation names the user's roles allow on the node. The
            // match is by enum name, so renaming a member changes who passes.
            var allowed = new SecurityAction(PipelineVariablesHelper.GetActionId(actionContext.Request)).GetMyOrganizationNodeSecurityDescriptorById(nodeId);
            if (!allowed.Contains(operation.ToString()))
                actionContext.Response = actionContext.Request.CreateErrorResponse(HttpStatusCode.Forbidden, Resources.AccessDenied);
        }
    }
}
