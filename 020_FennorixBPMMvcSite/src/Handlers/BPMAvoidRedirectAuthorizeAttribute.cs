/*
 * Authorizes each request by asking the BPM session manager whether session information is
 * renewed.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Fennorix.BPM.Mvc.SessionManagement;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.BPM.Mvc.Site.Handlers
{
    public sealed class BPMAvoidRedirectAuthorizeAttribute : AuthorizeAttribute
    {
        protected override bool AuthorizeCore(HttpContextBase httpContext)
        {
            if (httpContext == null)
            {
                throw new ArgumentNullException("httpContext");
            }
            // A false result sends the request to the base class's unauthorized handling.
            return SessionManagerHelper.GetSessionManager<BPMSessionManager>().RenewSessionInformation;
        }
    }
}
