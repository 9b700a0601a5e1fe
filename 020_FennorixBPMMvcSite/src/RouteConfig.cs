using System.Web.Mvc;
using System.Web.Routing;

namespace Fennorix.BPM.Mvc.Site
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Keeps .axd handler requests out of routing; it is registered before Default so it
            // matches first.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            // id is optional, so /Templates/StageListTab reaches its action without one.
            routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
