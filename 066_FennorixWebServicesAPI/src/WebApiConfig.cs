/*
 * Configures Web API: attribute routes plus an api/controller/action/id convention route, Bearer
 * host authentication and an exception filter on every request, JSON returned even for text/html
 * requests, and XmlSerializer for XML.
 */
using System.Web.Http;
using Newtonsoft.Json.Serialization;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using Qframework.Web.Mvc.Filters;
using System.Web.Http.Filters;

namespace Fennorix.Web.ServicesAPI
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API routes
            config.MapHttpAttributeRoutes();
            // Accepts only the Bearer authentication type from the host, matching the OAuth bearer
            // middleware added in Startup.
            config.Filters.Add(new HostAuthenticationFilter("Bearer"));

            config.Filters.Add(new SimpleFennorixExceptionFilterAttribute());

            config.Routes.MapHttpRoute(
                name: "ActionApi",
                routeTemplate: "api/{controller}/{action}/{id}",
                defaults: new { id = RouteParameter.Optional }
                );


            // Adding text/html lets browsers that ask for HTML receive JSON instead of XML.
            config.Formatters.JsonFormatter.SupportedMediaTypes.Add(new MediaTypeHeaderValue("text/html"));
            ((JsonMediaTypeFormatter)config.Formatters.JsonFormatter).SerializerSettings.ContractResolver = new DefaultContractResolver();
            config.Formatters.XmlFormatter.UseXmlSerializer = true;
        }
    }
}
