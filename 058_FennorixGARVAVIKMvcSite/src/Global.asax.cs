using System.Runtime.Remoting.Messaging;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace Fennorix.GARVAVIK.Mvc.Site
{
    /// <summary>
    /// Registers the site's routes and shows a panel opened as a page in the layout; the views are Razor views under Views/.
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            GlobalFilters.Filters.Add(new Fennorix.Shared.Mvc.Site.Helpers.PageLayoutFilter());
        }

        /// <summary>
        /// Mono's ASP.NET keeps the request's HttpContext in the call context under "c", which does
        /// not flow across awaits; kept in the logical call context it does, as under IIS.
        /// </summary>
        protected void Application_BeginRequest()
        {
            CallContext.LogicalSetData("c", Context);
        }

        protected void Application_EndRequest()
        {
            CallContext.LogicalSetData("c", null);
        }
    }
}
