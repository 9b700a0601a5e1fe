using System;
using System.Web;
using System.Web.Mvc;
using Fennorix.SAM.Mvc.SessionManagement;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.SAM.Mvc.Site.Handlers
{
    /// <summary>
    /// Authorizes a request only by the SAM session manager's RenewSessionInformation flag, without
    /// looking at user roles.
    /// </summary>
    public sealed class SAMAvoidRedirectAuthorizeAttribute : AuthorizeAttribute
    {
        protected override bool AuthorizeCore(HttpContextBase httpContext)
        {
            if (httpContext == null)
            {
                // AuthorizeAttribute's contract requires a context; failing here stops the check
                // from reading a missing session.
                throw new ArgumentNullException("httpContext");
            }
            return SessionManagerHelper.GetSessionManager<SAMSessionManager>().RenewSessionInformation;
        }
    }
}
