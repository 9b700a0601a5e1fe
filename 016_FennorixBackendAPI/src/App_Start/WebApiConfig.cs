using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.Backend.API.Handlers;
using Newtonsoft.Json.Serialization;

namespace Fennorix.Backend.API
{
    /// <summary>
    /// Operations are reached by name: {controller}/{action}. The session operations and the anonymous logon operations answer
    /// under every controller's name, as the sites' session manager posts them to its own controller.
    /// The Connector sends the arguments of GET and DELETE in the query string, so their request
    /// objects bind from it; replies are JSON with the members' own names, as the Connector reads
    /// them.
    /// </summary>
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.MessageHandlers.Add(new ActionHandler());
            config.Filters.Add(new ExceptionStatusFilterAttribute());

            config.Routes.MapHttpRoute("Session", "{site}/{action}", new { controller = "Session" }, new { action = "^(GetNewSession|GetSessionInfo|CloseSession|GetPublicSystemParameter|GetEnabledSimpleSecurityProviders|GetActiveTenants)$" });
            config.Routes.MapHttpRoute("Operations", "{controller}/{action}");

            config.ParameterBindingRules.Insert(0, parameter => parameter.ParameterBinderAttribute == null
                && (parameter.ActionDescriptor.SupportedHttpMethods.Contains(HttpMethod.Get) || parameter.ActionDescriptor.SupportedHttpMethods.Contains(HttpMethod.Delete))
                ? new FromUriAttribute().GetBinding(parameter) : null);

            config.Formatters.Remove(config.Formatters.XmlFormatter);
            config.Formatters.JsonFormatter.SerializerSettings.ContractResolver = new DefaultContractResolver();
            config.Formatters.JsonFormatter.SerializerSettings.Converters.Add(new Controllers.DashboardItemMessageConverter());
        }
    }
}
