using Fennorix.SAM.Mvc.Site.Handlers;
using Qframework.Common;
using System.Web.Mvc;

namespace Fennorix.SAM.Mvc.Site
{
    public class FilterConfig
    {
        /// <summary>
        /// Every controller action gets the filters, so every request passes the authorization
        /// check and error handling, and a panel opened as a page is shown in the layout.
        /// </summary>
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new SAMAvoidRedirectAuthorizeAttribute());
            filters.Add(new HandleAndLogErrorAttribute());
            filters.Add(new Fennorix.Shared.Mvc.Site.Helpers.PageLayoutFilter());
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
