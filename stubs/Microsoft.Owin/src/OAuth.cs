// Stand-in for Microsoft.Owin.Security.OAuth (not served here): the token endpoint answers the
// resource owner password grant through the application's provider, and the bearer middleware
// checks the tokens it issued. A token is the identity's claims and expiry, protected with the
// application's machine key (System.Web.Security.MachineKey), as Katana does on System.Web.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Text;
using System.Threading.Tasks;
using System.Web.Security;
using Microsoft.Owin;
using Microsoft.Owin.Security.OAuth;
using Newtonsoft.Json;

namespace Microsoft.Owin.Security.OAuth
{
    public class OAuthAuthorizationServerOptions
    {
        public PathString TokenEndpointPath { get; set; }

        /// <summary>
        /// The stub never reads this path, while Katana serves its authorization endpoint there.
        /// </summary>
        public PathString AuthorizeEndpointPath { get; set; }

        public IOAuthAuthorizationServerProvider Provider { get; set; }

        public TimeSpan AccessTokenExpireTimeSpan { get; set; } = TimeSpan.FromMinutes(20);

        public bool AllowInsecureHttp { get; set; }

        public string AuthenticationType { get; set; } = OAuthDefaults.AuthenticationType;
    }

    public class OAuthBearerAuthenticationOptions
    {
        public string AuthenticationType { get; set; } = OAuthDefaults.AuthenticationType;
    }

    public static class OAuthDefaults
    {
        public const string AuthenticationType = "Bearer";
    }

    public interface IOAuthAuthorizationServerProvider
    {
        Task ValidateClientAuthentication(OAuthValidateClientAuthenticationContext context);

        Task GrantResourceOwnerCredentials(OAuthGrantResourceOwnerCredentialsContext context);
    }

    /// <summary>
    /// Validates no client and grants nothing: an application's provider overrides what it allows.
    /// </summary>
    public class OAuthAuthorizationServerProvider : IOAuthAuthorizationServerProvider
    {
        public virtual Task ValidateClientAuthentication(OAuthValidateClientAuthenticationContext context) => Task.FromResult(0);

        public virtual Task GrantResourceOwnerCredentials(OAuthGrantResourceOwnerCredentialsContext context) => Task.FromResult(0);
    }

    public abstract class BaseValidatingContext
    {
        protected BaseValidatingContext(IOwinContext context, OAuthAuthorizationServerOptions options, IDictionary<string, string> parameters)
        {
            OwinContext = context;
            Options = options;
            Parameters = parameters;
        }

        public IOwinContext OwinContext { get; }

        public IOwinRequest Request => OwinContext.Request;

        public OAuthAuthorizationServerOptions Options { get; }

        /// <summary>
        /// The form of the token request.
        /// </summary>
        public IDictionary<string, string> Parameters { get; }

        public string ClientId => Parameter("client_id");

        public bool IsValidated { get; protected set; }

        public bool HasError => Error != null;

        public string Error { get; private set; }

        public string ErrorDescription { get; private set; }

        public void SetError(string error, string errorDescription = null)
        {
            Error = error;
            ErrorDescription = errorDescription;
            IsValidated = false;
        }

        protected string Parameter(string name) => Parameters.TryGetValue(name, out var value) ? value : null;
    }

    public class OAuthValidateClientAuthenticationContext : BaseValidatingContext
    {
        public OAuthValidateClientAuthenticationContext(IOwinContext context, OAuthAuthorizationServerOptions options, IDictionary<string, string> parameters)
            : base(context, options, parameters)
        {
        }

        public bool Validated()
        {
            IsValidated = true;
            return true;
        }
    }

    public class OAuthGrantResourceOwnerCredentialsContext : BaseValidatingContext
    {
        public OAuthGrantResourceOwnerCredentialsContext(IOwinContext context, OAuthAuthorizationServerOptions options, IDictionary<string, string> parameters)
            : base(context, options, parameters)
        {
        }

        public string UserName => Parameter("username");

        public string Password => Parameter("password");

        /// <summary>
        /// This is the raw form value, while Katana gives the list of space-separated scopes.
        /// </summary>
        public string Scope => Parameter("scope");

        public ClaimsIdentity Identity { get; private set; }

        public bool Validated(ClaimsIdentity identity)
        {
            Identity = identity;
            IsValidated = identity != null;
            return IsValidated;
        }
    }

    /// <summary>
    /// An access token: the identity's claims and the moment it expires, protected with the
    /// machine key.
    /// </summary>
    internal static class AccessTokenFormat
    {
        private static readonly string[] Purposes = { "Microsoft.Owin.Security.OAuth", "Access_Token" };

        private class Ticket
        {
            public string AuthenticationType { get; set; }

            public List<string[]> Claims { get; set; }

            public DateTime ExpiresUtc { get; set; }
        }

        public static string Protect(ClaimsIdentity identity, DateTime expiresUtc)
        {
            // Only each claim's type and value are kept, while Katana's ticket serializer also
            // keeps value type and issuer, and the ticket's properties.
            var ticket = new Ticket { AuthenticationType = identity.AuthenticationType, ExpiresUtc = expiresUtc, Claims = identity.Claims.Select(c => new[] { c.Type, c.Value }).ToList() };
            var bytes = MachineKey.Protect(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(ticket)), Purposes);
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        /// <summary>
        /// The identity of a token this application issued and that has not expired; else null.
        /// </summary>
        public static ClaimsIdentity Unprotect(string token)
        {
            try
            {
                var base64 = token.Replace('-', '+').Replace('_', '/');
                var bytes = MachineKey.Unprotect(Convert.FromBase64String(base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '=')), Purposes);
                var ticket = JsonConvert.DeserializeObject<Ticket>(Encoding.UTF8.GetString(bytes));
                return ticket.ExpiresUtc <= DateTime.UtcNow ? null : new ClaimsIdentity(ticket.Claims.Select(c => new Claim(c[0], c[1])), ticket.AuthenticationType);
            }
            catch (Exception ex) when (ex is FormatException || ex is System.Security.Cryptography.CryptographicException || ex is JsonException || ex is ArgumentException)
            {
                return null;
            }
        }
    }
}

namespace Owin
{
    public static class OAuthAuthorizationServerExtensions
    {
        /// <summary>
        /// Answers a POST to the token endpoint: grant_type=password with the form's credentials,
        /// given to the provider; a validated identity comes back as a bearer token.
        /// </summary>
        public static IAppBuilder UseOAuthAuthorizationServer(this IAppBuilder app, OAuthAuthorizationServerOptions options)
        {
            Func<IOwinContext, Func<Task>, Task> middleware = async (context, next) =>
            {
                if (!context.Request.Path.Equals(options.TokenEndpointPath))
                {
                    await next();
                    return;
                }

                if (context.Request.Method != "POST" || (!options.AllowInsecureHttp && !context.Request.IsSecure))
                {
                    WriteJson(context, 400, new { error = "invalid_request" });
                    return;
                }

                var form = await context.Request.ReadFormAsync();
                var client = new OAuthValidateClientAuthenticationContext(context, options, form);
                await options.Provider.ValidateClientAuthentication(client);
                if (!client.IsValidated)
                {
                    WriteJson(context, 400, new { error = client.Error ?? "invalid_client", error_description = client.ErrorDescription });
                    return;
                }

                form.TryGetValue("grant_type", out var grantType);
                // Only the password grant is served. Katana also handles other grant types through
                // the provider.
                if (grantType != "password")
                {
                    WriteJson(context, 400, new { error = "unsupported_grant_type" });
                    return;
                }

                var grant = new OAuthGrantResourceOwnerCredentialsContext(context, options, form);
                await options.Provider.GrantResourceOwnerCredentials(grant);
                if (!grant.IsValidated)
                {
                    WriteJson(context, 400, new { error = grant.Error ?? "invalid_grant", error_description = grant.ErrorDescription });
                    return;
                }

                var token = AccessTokenFormat.Protect(grant.Identity, DateTime.UtcNow + options.AccessTokenExpireTimeSpan);
                WriteJson(context, 200, new { access_token = token, token_type = "bearer", expires_in = (long)options.AccessTokenExpireTimeSpan.TotalSeconds });
            };
            return app.Use(middleware);
        }

        /// <summary>
        /// Takes the identity of a valid "Authorization: Bearer" token as the request's user.
        /// </summary>
        public static IAppBuilder UseOAuthBearerAuthentication(this IAppBuilder app, OAuthBearerAuthenticationOptions options)
        {
            Func<IOwinContext, Func<Task>, Task> middleware = (context, next) =>
            {
                var header = context.Request.GetHeader("Authorization");
                if (header != null && header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                {
                    var identity = AccessTokenFormat.Unprotect(header.Substring(7).Trim());
                    if (identity != null && identity.AuthenticationType == options.AuthenticationType)
                    {
                        context.Environment[AuthenticationKey(options.AuthenticationType)] = identity;
                        context.Environment["server.User"] = new ClaimsPrincipal(identity);
                    }
                }

                return next();
            };
            return app.Use(middleware);
        }

        internal static string AuthenticationKey(string authenticationType) => "security.Authenticate." + authenticationType;

        private static void WriteJson(IOwinContext context, int status, object body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json;charset=UTF-8";
            context.Response.SetHeader("Cache-Control", "no-cache");
            context.Response.Write(JsonConvert.SerializeObject(body, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
        }
    }
}
