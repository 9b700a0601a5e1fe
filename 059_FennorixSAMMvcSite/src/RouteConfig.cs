/*
 * Registers the site's URL routes: .axd handler requests bypass routing, and all other paths map
 * to controller/action/id, defaulting to Home's Login action.
 */
using System.Web.Mvc;

namespace Fennorix.SAM.Mvc.Site
{
    public class RouteConfig
    {
        public static void RegisterRoutes(System.Web.Routing.RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "Login", id = UrlParameter.Optional }
            );
        }
    }
}
