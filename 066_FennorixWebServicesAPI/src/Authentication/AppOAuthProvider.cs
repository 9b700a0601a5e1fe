using System;
using System.Security.Claims;
using System.Threading.Tasks;
using Fennorix.Web.Mvc.SessionManagement;
using Fennorix.Web.ServicesAPI.Properties;
using Microsoft.Owin.Security.OAuth;
using Newtonsoft.Json;
using Qframework.BackEnd.Messages.Security;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.Web.ServicesAPI.Authentication
{
    /// <summary>
    /// The /Token endpoint's password grant: the form's userLogon, password and tenantId open a
    /// back-end session, which the bearer token carries.
    /// </summary>
    public class AppOAuthProvider : OAuthAuthorizationServerProvider
    {
        /// <summary>
        /// The claim that holds the back-end session (SessionResponse as JSON).
        /// </summary>
        public const string SessionClaimType = "urn:fennorix:session";

        private readonly string publicClientId;

        public AppOAuthProvider(string publicClientId)
        {
            // A null client id is refused here, so the comparison in ValidateClientAuthentication
            // always has a value to match.
            this.publicClientId = publicClientId ?? throw new ArgumentNullException(nameof(publicClientId));
        }

        /// <summary>
        /// A password grant names no client, or the public one.
        /// </summary>
        public override Task ValidateClientAuthentication(OAuthValidateClientAuthenticationContext context)
        {
            // Any other client id leaves the context unvalidated, and the request is then refused.
            if (context.ClientId == null || context.ClientId == publicClientId)
            {
                context.Validated();
            }

            // Nothing is awaited, so a completed task is returned.
            return Task.FromResult(0);
        }

        public override async Task GrantResourceOwnerCredentials(OAuthGrantResourceOwnerCredentialsContext context)
        {
            context.Parameters.TryGetValue("userLogon", out var userLogon);
            context.Parameters.TryGetValue("password", out var password);
            context.Parameters.TryGetValue("tenantId", out var tenant);
            // An empty logon or a missing or non-GUID tenant fails before any back-end call. The
            // password may be missing and is passed on as it is.
            if (string.IsNullOrEmpty(userLogon) || !Guid.TryParse(tenant, out var tenantId))
            {
                context.SetError("invalid_grant", Resources.InvalidLogon);
                return;
            }

            SessionResponse session;
            try
            {
                session = await SessionManagerHelper.GetSessionManager<FennorixSessionManager>().LoginAsync(userLogon, password, null, tenantId);
            }
            catch (Exception ex)
            {
                // Any login failure becomes invalid_grant and carries the exception's message.
                context.SetError("invalid_grant", ex.Message);
                return;
            }

            // A session with an empty id counts as a failed logon.
            if (session == null || session.SessionId == Guid.Empty)
            {
                context.SetError("invalid_grant", Resources.InvalidLogon);
                return;
            }

            var identity = new ClaimsIdentity(context.Options.AuthenticationType);
            // Falls back to the logon given in the form when the session has no user name.
            identity.AddClaim(new Claim(ClaimTypes.Name, session.UserName ?? userLogon));
            identity.AddClaim(new Claim(ClaimTypes.NameIdentifier, session.UserId.ToString()));
            // The whole SessionResponse goes into the token as JSON, under SessionClaimType.
            identity.AddClaim(new Claim(SessionClaimType, JsonConvert.SerializeObject(session)));
            context.Validated(identity);
        }
    }
}
