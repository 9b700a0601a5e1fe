// Stand-in for the Owin start of a System.Web application (Owin, Microsoft.Owin and
// Microsoft.Owin.Host.SystemWeb, not served here): when the application's first instance starts,
// the class named by [assembly: OwinStartup] is given an IAppBuilder; MapSignalR routes ~/signalr to the hubs.
using System;
using System.Linq;
using System.Web;
using System.Web.Routing;
using Microsoft.AspNet.SignalR;

[assembly: PreApplicationStartMethod(typeof(Microsoft.Owin.OwinStartupRunner), "Start")]

namespace Owin
{
    public interface IAppBuilder
    {
    }

    public static class OwinExtensions
    {
        /// <summary>
        /// Serves the application's hubs under ~/signalr.
        /// </summary>
        public static IAppBuilder MapSignalR(this IAppBuilder builder)
        {
            SignalRHandler.RegisterHubs();
            RouteTable.Routes.Insert(0, new IncomingRoute("signalr/{*operation}", new SignalRRouteHandler()));
            return builder;
        }

        /// <summary>
        /// Takes the requests under ~/signalr, and makes no links: the site's links to its
        /// controllers come from its own routes.
        /// </summary>
        private class IncomingRoute : Route
        {
            public IncomingRoute(string url, IRouteHandler routeHandler) : base(url, routeHandler)
            {
            }

            public override VirtualPathData GetVirtualPath(RequestContext requestContext, RouteValueDictionary values)
            {
                return null;
            }
        }

        private class SignalRRouteHandler : IRouteHandler
        {
            public IHttpHandler GetHttpHandler(RequestContext requestContext)
            {
                return new SignalRHandler();
            }
        }
    }
}

namespace Microsoft.Owin
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class OwinStartupAttribute : Attribute
    {
        public OwinStartupAttribute(Type startupType)
        {
            StartupType = startupType;
        }

        public Type StartupType { get; }
    }

    /// <summary>
    /// Registers a module whose first Init runs the application's Owin startup classes.
    /// </summary>
    public static class OwinStartupRunner
    {
        private static readonly object started = new object();
        private static bool done;

        private class AppBuilder : global::Owin.IAppBuilder
        {
        }

        private class StartupModule : IHttpModule
        {
            public void Init(HttpApplication application)
            {
                lock (started)
                {
                    if (!done)
                    {
                        done = true;
                        RunStartups();
                    }
                }
            }

            public void Dispose()
            {
            }
        }

        public static void Start()
        {
            HttpApplication.RegisterModule(typeof(StartupModule));
        }

        private static void RunStartups()
        {
            foreach (var attribute in System.Web.Compilation.BuildManager.GetReferencedAssemblies().Cast<System.Reflection.Assembly>()
                         .SelectMany(a => a.GetCustomAttributes(typeof(OwinStartupAttribute), false).Cast<OwinStartupAttribute>()))
            {
                var startup = Activator.CreateInstance(attribute.StartupType);
                attribute.StartupType.GetMethod("Configuration").Invoke(startup, new object[] { new AppBuilder() });
            }
        }
    }
}
