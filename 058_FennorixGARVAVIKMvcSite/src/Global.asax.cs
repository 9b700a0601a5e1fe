using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace Fennorix.GARVAVIK.Mvc.Site
{
    /// <summary>
    /// Registers the site's routes; the views are Razor views under Views/.
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }

        protected void Application_BeginRequest()
        {
            Fennorix.Mvc.RequestSynchronizationContext.Install();
        }
    }
}
