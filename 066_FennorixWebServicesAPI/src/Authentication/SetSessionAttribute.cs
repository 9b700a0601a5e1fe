using System.Reflection;
using System.Security.Claims;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Fennorix.Web.Mvc.SessionManagement;
using Newtonsoft.Json;
using Qframework.BackEnd.Messages.Security;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.Web.ServicesAPI.Authentication
{
    /// <summary>
    /// Gives the request's session manager the back-end session of the bearer token, so that the
    /// actions call the Backend API as the token's user. The manager stores a session only from its
    /// own log-on (a protected member), so the token's session goes through that same member.
    /// </summary>
    public class SetSessionAttribute : ActionFilterAttribute
    {
        private static readonly MethodInfo StoreSession = typeof(SessionManagerBase).GetMethod("StoreSession", BindingFlags.NonPublic | BindingFlags.Instance);

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            var claim = (actionContext.RequestContext.Principal as ClaimsPrincipal)?.FindFirst(AppOAuthProvider.SessionClaimType);
            if (claim == null)
            {
                return;
            }

            var session = JsonConvert.DeserializeObject<SessionResponse>(claim.Value);
            var sessionManager = SessionManagerHelper.GetSessionManager<FennorixSessionManager>();
            if (sessionManager.SessionInformation?.SessionId != session.SessionId)
            {
                StoreSession.Invoke(sessionManager, new object[] { session });
            }
        }
    }
}
