using Fennorix.SAM.Mvc.Site.Handlers;
using Qframework.Common;
using System.Web.Mvc;

namespace Fennorix.SAM.Mvc.Site
{
    public class FilterConfig
    {
        /// <summary>
        /// Every controller action gets both filters, so every request passes the authorization
        /// check and error handling.
        /// </summary>
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new SAMAvoidRedirectAuthorizeAttribute());
            filters.Add(new HandleAndLogErrorAttribute());
        }

        public sealed class HandleAndLogErrorAttribute : HandleErrorAttribute
        {
            public override void OnException(ExceptionContext filterContext)
            {
                base.OnException(filterContext);
            }
        }
    }
}
