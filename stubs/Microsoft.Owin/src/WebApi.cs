// Stand-in for Microsoft.AspNet.WebApi.Owin (not served here): UseWebApi hands the request to a
// Web API HttpServer with the user the authentication middleware found, and writes its reply;
// HostAuthenticationFilter takes the identity of one authentication type as the action's user.
using System;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using System.Web.Http.Routing;
using Microsoft.Owin;

namespace Owin
{
    public static class WebApiAppBuilderExtensions
    {
        public static IAppBuilder UseWebApi(this IAppBuilder app, HttpConfiguration configuration)
        {
            var invoker = new HttpMessageInvoker(new HttpServer(configuration));
            // next is never called, so every request ends here. Katana's adapter passes an
            // unrouted 404 on to the next middleware.
            Func<IOwinContext, Func<Task>, Task> middleware = async (context, next) =>
            {
                var httpContext = ((OwinContext)context).HttpContext;
                var request = new HttpRequestMessage(new HttpMethod(httpContext.Request.HttpMethod), httpContext.Request.Url)
                {
                    Content = new StreamContent(httpContext.Request.InputStream)
                };
                foreach (var name in httpContext.Request.Headers.AllKeys)
                {
                    var values = httpContext.Request.Headers.GetValues(name);
                    if (!request.Headers.TryAddWithoutValidation(name, values))
                    {
                        request.Content.Headers.TryAddWithoutValidation(name, values);
                    }
                }

                context.Environment.TryGetValue("server.User", out var user);
                // IncludeErrorDetail follows IsLocal only, while Katana applies
                // configuration.IncludeErrorDetailPolicy, whose default LocalOnly gives the same.
                request.SetRequestContext(new HttpRequestContext
                {
                    Configuration = configuration,
                    Principal = user as IPrincipal,
                    IsLocal = httpContext.Request.IsLocal,
                    VirtualPathRoot = httpContext.Request.ApplicationPath,
                    Url = new UrlHelper(request),
                    IncludeErrorDetail = httpContext.Request.IsLocal
                });
                request.Properties[OwinHttpRequestMessageExtensions.OwinContextKey] = context;
                request.Properties["MS_HttpContext"] = new HttpContextWrapper(httpContext);

                using (var response = await invoker.SendAsync(request, CancellationToken.None))
                {
                    httpContext.Response.StatusCode = (int)response.StatusCode;
                    foreach (var header in response.Headers.Concat(response.Content?.Headers ?? Enumerable.Empty<System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.IEnumerable<string>>>()))
                    {
                        if (header.Key == "Content-Type")
                        {
                            httpContext.Response.ContentType = string.Join(", ", header.Value);
                        }
                        else if (header.Key != "Content-Length")
                        {
                            httpContext.Response.Headers[header.Key] = string.Join(", ", header.Value);
                        }
                    }

                    if (response.Content != null)
                    {
                        await response.Content.CopyToAsync(httpContext.Response.OutputStream);
                    }
                }
            };
            return app.Use(middleware);
        }
    }
}

namespace System.Net.Http
{
    public static class OwinHttpRequestMessageExtensions
    {
        internal const string OwinContextKey = "MS_OwinContext";

        public static IOwinContext GetOwinContext(this HttpRequestMessage request)
        {
            return request.Properties.TryGetValue(OwinContextKey, out var context) ? (IOwinContext)context : null;
        }
    }
}

namespace System.Web.Http
{
    /// <summary>
    /// Takes the identity that the host's authentication of one type found as the action's user.
    /// </summary>
    public class HostAuthenticationFilter : IAuthenticationFilter
    {
        public HostAuthenticationFilter(string authenticationType)
        {
            AuthenticationType = authenticationType;
        }

        public string AuthenticationType { get; }

        public bool AllowMultiple => true;

        public Task AuthenticateAsync(HttpAuthenticationContext context, CancellationToken cancellationToken)
        {
            var owinContext = context.Request.GetOwinContext();
            // Only identities stored by this bearer middleware are seen, while Katana asks the
            // authentication middleware of that type, passive ones included.
            if (owinContext != null && owinContext.Environment.TryGetValue(global::Owin.OAuthAuthorizationServerExtensions.AuthenticationKey(AuthenticationType), out var identity))
            {
                context.Principal = new ClaimsPrincipal((ClaimsIdentity)identity);
            }

            return Task.FromResult(0);
        }

        public Task ChallengeAsync(HttpAuthenticationChallengeContext context, CancellationToken cancellationToken)
        {
            context.Result = new ChallengeResult(context.Result, AuthenticationType);
            return Task.FromResult(0);
        }

        private class ChallengeResult : IHttpActionResult
        {
            private readonly IHttpActionResult inner;
            private readonly string scheme;

            public ChallengeResult(IHttpActionResult inner, string scheme)
            {
                this.inner = inner;
                this.scheme = scheme;
            }

            public async Task<HttpResponseMessage> ExecuteAsync(CancellationToken cancellationToken)
            {
                var response = await inner.ExecuteAsync(cancellationToken);
                if (response.StatusCode == Net.HttpStatusCode.Unauthorized && !response.Headers.WwwAuthenticate.Any(h => h.Scheme == scheme))
                {
                    response.Headers.WwwAuthenticate.Add(new Net.Http.Headers.AuthenticationHeaderValue(scheme));
                }

                return response;
            }
        }
    }
}
