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
    /// actions call the Backend API as the token's user.
    /// </summary>
    public class SetSessionAttribute : ActionFilterAttribute
    {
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
                sessionManager.StoreSession(session);
            }
        }
    }
}
