using System;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Mvc;
using Qframework.Common;
using Qframework.Web.Mvc.SessionManagement;

namespace Qframework.Web.Authentication.Attributes
{
    /// <summary>
    /// Lets signed-in users through, and users who have not signed in as far as the action's
    /// GuestPolicy allows: Allow, AllowGuestUser, Basic and TenantAware let anyone through;
    /// Require, AlwaysRequired and AllowEndingTask need the guest session a guest token opened;
    /// Deny and FailIfNotAuthenticated let nobody through, FailIfNotAuthenticated answering 401
    /// instead of sending the browser to the sign-in page.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = true)]
    public class QAuthorizeAttribute : AuthorizeAttribute
    {
        private const string PolicyKey = "Qframework.Web.Authentication.GuestPolicy";

        public override void OnAuthorization(AuthorizationContext filterContext)
        {
            if (filterContext == null)
            {
                throw new ArgumentNullException(nameof(filterContext));
            }

            filterContext.HttpContext.Items[PolicyKey] = GetGuestPolicy(filterContext.ActionDescriptor);
            base.OnAuthorization(filterContext);
        }

        protected override bool AuthorizeCore(HttpContextBase httpContext)
        {
            if (base.AuthorizeCore(httpContext))
            {
                return true;
            }

            var policy = httpContext.Items[PolicyKey] as GuestUserPolicy? ?? GuestUserPolicy.Deny;
            switch (policy)
            {
                case GuestUserPolicy.Allow:
                case GuestUserPolicy.AllowGuestUser:
                case GuestUserPolicy.Basic:
                case GuestUserPolicy.TenantAware:
                    return true;
                case GuestUserPolicy.Require:
                case GuestUserPolicy.AlwaysRequired:
                case GuestUserPolicy.AllowEndingTask:
                    return SessionManagerHelper.GetCurrentSessionManagerOrNull()?.IsGuest == true;
                default:
                    return false;
            }
        }

        protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
        {
            if (filterContext.HttpContext.Items[PolicyKey] as GuestUserPolicy? == GuestUserPolicy.FailIfNotAuthenticated)
            {
                filterContext.HttpContext.Response.SuppressFormsAuthenticationRedirect = true;
                filterContext.Result = new HttpStatusCodeResult(HttpStatusCode.Unauthorized);
                return;
            }

            base.HandleUnauthorizedRequest(filterContext);
        }

        /// <summary>
        /// The action's policy, else its controller's; Deny when neither has one.
        /// </summary>
        internal static GuestUserPolicy GetGuestPolicy(ActionDescriptor action)
        {
            var attribute = action.GetCustomAttributes(typeof(GuestPolicyAttribute), true).Cast<GuestPolicyAttribute>().FirstOrDefault()
                            ?? action.ControllerDescriptor.GetCustomAttributes(typeof(GuestPolicyAttribute), true).Cast<GuestPolicyAttribute>().FirstOrDefault();
            return attribute?.Policy ?? GuestUserPolicy.Deny;
        }
    }
}
