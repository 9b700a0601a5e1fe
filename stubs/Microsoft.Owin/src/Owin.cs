// Stand-in for Owin and Microsoft.Owin.Host.SystemWeb (not served here): the application's
// Startup.Configuration builds a pipeline of middleware, and OwinHttpHandler (registered for every
// path in the application's Web.config) runs each request through it. The start class is the
// one named by the appSetting owin:appStartup, else the class Startup in the namespace of its
// assembly's name.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Web;
using System.Web.Compilation;
using System.Web.SessionState;
using Microsoft.Owin;

namespace Owin
{
    public interface IAppBuilder
    {
        IDictionary<string, object> Properties { get; }

        /// <summary>
        /// Adds a middleware, a Func&lt;IOwinContext, Func&lt;Task&gt;, Task&gt; given the request and the
        /// rest of the pipeline.
        /// </summary>
        IAppBuilder Use(object middleware, params object[] args);
    }
}

namespace Microsoft.Owin
{
    public struct PathString : IEquatable<PathString>
    {
        /// <summary>
        /// Any value is accepted, while Microsoft.Owin throws ArgumentException for a non-empty
        /// value that does not start with '/'.
        /// </summary>
        public PathString(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public bool HasValue => !string.IsNullOrEmpty(Value);

        public bool Equals(PathString other) => string.Equals(Value, other.Value, StringComparison.OrdinalIgnoreCase);

        public override bool Equals(object obj) => obj is PathString other && Equals(other);

        public override int GetHashCode() => Value == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Value);

        public override string ToString() => Value;
    }

    public interface IOwinContext
    {
        IOwinRequest Request { get; }

        IOwinResponse Response { get; }

        IDictionary<string, object> Environment { get; }
    }

    public interface IOwinRequest
    {
        string Method { get; }

        PathString Path { get; }

        bool IsSecure { get; }

        string RemoteIpAddress { get; }

        string GetHeader(string name);

        Task<IDictionary<string, string>> ReadFormAsync();
    }

    public interface IOwinResponse
    {
        int StatusCode { get; set; }

        string ContentType { get; set; }

        void SetHeader(string name, string value);

        void Write(string text);
    }

    /// <summary>
    /// The OWIN view of one ASP.NET request.
    /// </summary>
    public class OwinContext : IOwinContext, IOwinRequest, IOwinResponse
    {
        public OwinContext(HttpContext httpContext)
        {
            HttpContext = httpContext;
        }

        public HttpContext HttpContext { get; }

        public IOwinRequest Request => this;

        public IOwinResponse Response => this;

        /// <summary>
        /// This starts empty, without the owin.* request keys that Katana's environment holds.
        /// </summary>
        public IDictionary<string, object> Environment { get; } = new Dictionary<string, object>();

        string IOwinRequest.Method => HttpContext.Request.HttpMethod;

        PathString IOwinRequest.Path => new PathString(HttpContext.Request.AppRelativeCurrentExecutionFilePath.Substring(1));

        bool IOwinRequest.IsSecure => HttpContext.Request.IsSecureConnection;

        string IOwinRequest.RemoteIpAddress => HttpContext.Request.UserHostAddress;

        string IOwinRequest.GetHeader(string name) => HttpContext.Request.Headers[name];

        Task<IDictionary<string, string>> IOwinRequest.ReadFormAsync()
        {
            var form = HttpContext.Request.Form;
            IDictionary<string, string> values = form.AllKeys.Where(k => k != null).ToDictionary(k => k, k => form[k]);
            return Task.FromResult(values);
        }

        int IOwinResponse.StatusCode { get => HttpContext.Response.StatusCode; set => HttpContext.Response.StatusCode = value; }

        string IOwinResponse.ContentType { get => HttpContext.Response.ContentType; set => HttpContext.Response.ContentType = value; }

        void IOwinResponse.SetHeader(string name, string value) => HttpContext.Response.Headers[name] = value;

        void IOwinResponse.Write(string text) => HttpContext.Response.Write(text);
    }

    internal class AppBuilder : global::Owin.IAppBuilder
    {
        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        public List<Func<IOwinContext, Func<Task>, Task>> Middleware { get; } = new List<Func<IOwinContext, Func<Task>, Task>>();

        public global::Owin.IAppBuilder Use(object middleware, params object[] args)
        {
            // Only the Func<IOwinContext, Func<Task>, Task> form is taken, and args are ignored.
            // Any other middleware throws InvalidCastException, while Owin also accepts types with
            // constructor arguments.
            Middleware.Add((Func<IOwinContext, Func<Task>, Task>)middleware);
            return this;
        }
    }
}

namespace Microsoft.Owin.Host.SystemWeb
{
    /// <summary>
    /// Runs every request of the application through the pipeline its Startup built; a request
    /// that no middleware answers gets 404. It takes the ASP.NET session, which the site's session
    /// manager keeps its back-end session in.
    /// </summary>
    public class OwinHttpHandler : IHttpHandler, IRequiresSessionState
    {
        private static readonly object Lock = new object();
        private static AppBuilder app;

        public bool IsReusable => true;

        public void ProcessRequest(HttpContext context)
        {
            var pipeline = Pipeline().Middleware;
            var owinContext = new OwinContext(context);
            Func<int, Task> next = null;
            next = i =>
            {
                if (i < pipeline.Count)
                {
                    return pipeline[i](owinContext, () => next(i + 1));
                }

                context.Response.StatusCode = 404;
                return Task.FromResult(0);
            };
            next(0).GetAwaiter().GetResult();
        }

        private static AppBuilder Pipeline()
        {
            lock (Lock)
            {
                if (app == null)
                {
                    var startup = StartupType();
                    var builder = new AppBuilder();
                    startup.GetMethod("Configuration").Invoke(Activator.CreateInstance(startup), new object[] { builder });
                    app = builder;
                }

                return app;
            }
        }

        /// <summary>
        /// OwinStartupAttribute is not looked at, while Katana checks it before the Startup naming
        /// convention.
        /// </summary>
        private static Type StartupType()
        {
            var name = ConfigurationManager.AppSettings["owin:appStartup"];
            var assemblies = BuildManager.GetReferencedAssemblies().Cast<Assembly>().ToList();
            var type = name != null
                ? assemblies.Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                : assemblies.Select(a => a.GetType(a.GetName().Name + ".Startup")).FirstOrDefault(t => t != null);
            return type ?? throw new InvalidOperationException("No OWIN Startup class was found.");
        }
    }
}
