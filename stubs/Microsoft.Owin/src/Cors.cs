// Stand-in for Microsoft.Owin.Cors (not served here): CorsOptions.AllowAll lets every origin call
// the application, answering preflight requests itself.
using System;
using System.Threading.Tasks;
using Microsoft.Owin;
using Microsoft.Owin.Cors;

namespace Microsoft.Owin.Cors
{
    public class CorsOptions
    {
        public static CorsOptions AllowAll => new CorsOptions();
    }
}

namespace Owin
{
    public static class CorsExtensions
    {
        /// <summary>
        /// The options are ignored, so every call acts as AllowAll, whereas Katana applies the
        /// policy it is given.
        /// </summary>
        public static IAppBuilder UseCors(this IAppBuilder app, CorsOptions options)
        {
            Func<IOwinContext, Func<Task>, Task> middleware = (context, next) =>
            {
                var origin = context.Request.GetHeader("Origin");
                if (origin == null)
                {
                    return next();
                }

                context.Response.SetHeader("Access-Control-Allow-Origin", origin);
                context.Response.SetHeader("Access-Control-Allow-Credentials", "true");
                var method = context.Request.GetHeader("Access-Control-Request-Method");
                if (context.Request.Method != "OPTIONS" || method == null)
                {
                    return next();
                }

                context.Response.SetHeader("Access-Control-Allow-Methods", method);
                var headers = context.Request.GetHeader("Access-Control-Request-Headers");
                if (headers != null)
                {
                    context.Response.SetHeader("Access-Control-Allow-Headers", headers);
                }

                context.Response.StatusCode = 200;
                return Task.FromResult(0);
            };
            return app.Use(middleware);
        }
    }
}
