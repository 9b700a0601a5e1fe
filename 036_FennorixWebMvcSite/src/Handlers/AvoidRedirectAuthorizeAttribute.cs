/*
 * Widens the QAuthorize check: a request that fails the base authorization is still allowed when
 * the Fennorix session manager can renew the session. It is refused only when both fail.
 */
using System;
using System.Web;
using Qframework.Web.Authentication.Attributes;
using Qframework.Web.Mvc.SessionManagement;
using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc.Site.Handlers
{
    public sealed class AvoidRedirectAuthorizeAttribute : QAuthorizeAttribute
    {
        protected override bool AuthorizeCore(HttpContextBase context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            if (base.AuthorizeCore(context))
            {
                return true;
            }

            // A non-null result from TryRenewSession is taken as a successful renewal.
            if (((FennorixSessionManager)SessionManagerHelper.GetSessionManager<FennorixSessionManager>()).TryRenewSession() != null)
            {
                return true;
            }

            return false;
        }
    }
}
