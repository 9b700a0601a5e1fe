/*
 * OWIN startup that adds CORS and an OAuth token server with bearer authentication, registers Web
 * API routes and Swagger, and switches an HttpListener host to integrated Windows authentication
 * before mounting Web API. OAuthOptions and PublicClientId are static and are filled in by
 * ConfigureAuth, so they hold values only after it runs.
 */
using System;
using System.Configuration;
using System.Net;
using Microsoft.Owin;
using Microsoft.Owin.Cors;
using Microsoft.Owin.Security.OAuth;
using Owin;
using Fennorix.Web.ServicesAPI.Authentication;
using System.Web.Http;

namespace Fennorix.Web.ServicesAPI
{
    public class Startup
    {
        public static OAuthAuthorizationServerOptions OAuthOptions { get; private set; }

        public static string PublicClientId { get; private set; }

        /// <summary>
        /// Returns early unless the app properties hold an HttpListener under that type's full
        /// name; only in that case does it change the listener's schemes.
        /// </summary>
        private static void EnableWindowsAuthentication(IAppBuilder app)
        {
            object obj;
            if (!app.Properties.TryGetValue(typeof(HttpListener).FullName, out obj))
            {
                return;
            }
            var listener = obj as HttpListener;
            if (listener == null)
            {
                return;
            }
            listener.AuthenticationSchemes = AuthenticationSchemes.IntegratedWindowsAuthentication;
        }

        public void Configuration(IAppBuilder app)
        {
            var httpConfig = new HttpConfiguration();
            // OWIN runs middleware in the order it is added, so the token server and bearer checks
            // come ahead of UseWebApi.
            ConfigureAuth(app);
            WebApiConfig.Register(httpConfig);
            SwaggerConfig.Register(httpConfig);
            app.UseCors(CorsOptions.AllowAll);
            EnableWindowsAuthentication(app);
            app.UseWebApi(httpConfig);
        }

        public void ConfigureAuth(IAppBuilder app)
        {
            app.UseCors(CorsOptions.AllowAll);

            PublicClientId = "self";
            // Token lifetime and AllowInsecureHttp come from app settings, and a missing or
            // malformed value makes Parse throw during startup. For example,
            // AccessTokenExpireHours of 8 gives tokens that last eight hours.
            OAuthOptions = new OAuthAuthorizationServerOptions
            {
                TokenEndpointPath = new PathString("/Token"),
                Provider = new AppOAuthProvider(PublicClientId),
                AuthorizeEndpointPath = new PathString("/Account/ExternalLogin"),
                AccessTokenExpireTimeSpan = TimeSpan.FromHours(Int32.Parse(ConfigurationManager.AppSettings["AccessTokenExpireHours"])),
                AllowInsecureHttp = Boolean.Parse(ConfigurationManager.AppSettings["AllowInsecureHttp"]),
            };

            app.UseOAuthAuthorizationServer(OAuthOptions);

            app.UseOAuthBearerAuthentication(new OAuthBearerAuthenticationOptions());
        }
    }
}
