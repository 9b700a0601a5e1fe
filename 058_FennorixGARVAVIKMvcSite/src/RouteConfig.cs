/*
 * Registers routing: .axd requests are left out, and any other URL maps controller, action and
 * optional id segments, falling back to defaults.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace Fennorix.GARVAVIK.Mvc.Site
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Must come before MapRoute, because routes are matched in the order they are added.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = g.fi(-849157523), action = g.fi(-849157542), id = UrlParameter.Optional }
            );
        }
    }
}
