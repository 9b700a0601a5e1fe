using Fennorix.Common;
using Fennorix.Mvc.SessionManagement;
using Fennorix.GARVAVIK.Mvc.SessionManagement;
using Qframework.Common;
using Qframework.Web.Mvc.SessionManagement;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Routing;

namespace Fennorix.GARVAVIK.Mvc.Site.Helpers.Handlers
{
    /// <summary>
    /// The user must hold every listed operation; a single missing one rejects the whole request.
    /// </summary>
    public class ToolOperationAuthorizeAttribute : AuthorizeAttribute
    {
        private readonly ToolOperation[] toolOperations;

        public ToolOperationAuthorizeAttribute(ToolOperation toolOperation)
        {
            this.toolOperations = new ToolOperation[] { toolOperation };
        }

        public ToolOperationAuthorizeAttribute(ToolOperation toolOperation1, ToolOperation toolOperation2)
        {
            this.toolOperations = new ToolOperation[] { toolOperation1, toolOperation2 };
        }

        /// <summary>
        /// Base OnAuthorization is not called, so the inherited Users and Roles settings never take
        /// effect; only the session's tool operations decide.
        /// </summary>
        public override void OnAuthorization(AuthorizationContext filterContext)
        {
            var isAuthorized = true;
            var sessionManager = SessionManagerHelper.GetSessionManager<GARVAVIKSessionManager>();
            foreach (var toolOperation in toolOperations)
            {
                if (!sessionManager.ContainsToolOperation(toolOperation))
                    isAuthorized = false;
            }

            if (!isAuthorized)
                HandleUnauthorizedRequest(filterContext);
        }

        protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
        {
            // Anonymous users get the base unauthorized result, which lets the sign-in flow run;
            // signed-in users go to the coming-soon page.
            if (!filterContext.HttpContext.User.Identity.IsAuthenticated)
            {
                base.HandleUnauthorizedRequest(filterContext);
            }
            else
            {
                var toolOperationNames = new List<string>();
                foreach (var toolOperation in toolOperations)
                {
                    toolOperationNames.Add(GlobalizationHelper.GetFriendlyName(toolOperation, Fennorix.Common.Properties.Resources.ResourceManager));
                }

                // Two operations with friendly names "A" and "B" give the route value "A - B".
                var toolOperationName = string.Join(" - ", toolOperationNames);

                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary(new
                {
                    controller = "Error",
                    action = "ComingSoon",
                    name = toolOperationName
                }));
            }
        }
    }
}
