/*
 * Ties web sessions to tenants. The session info key includes the request's tenant id, and the
 * constructor registers the manager with `TenantResolver` so tenant resolution can consult login
 * state. Login resolves a tenant when none is given and writes the tenant cookie before calling
 * the backend. `ExistsSession` logs the user out when the request resolves to a tenant other than
 * the session's.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Web;
using Fennorix.BusinessLayer.Messages.Common;
using Fennorix.Common;
using Fennorix.Mvc.Actions;
using Fennorix.Mvc.Multitenancy;
using Qframework.Client;
using Qframework.Client.Session;
using Qframework.Common;
using Qframework.Web.Mvc.SessionManagement;
using Qframework.BackEnd.Messages.Security;

namespace Fennorix.Mvc.SessionManagement
{
    public abstract class FennorixSessionBaseManager<TFennorixSessionBase> : SessionManagerBase where TFennorixSessionBase: FennorixSessionBase
    {
        /// <summary>
        /// One key per tenant, e.g. tenant G gives "FennorixWebSessionInfo/G". Reading it resolves
        /// the request tenant, which `TenantResolver` caches in `HttpContext.Items`.
        /// </summary>
        protected override string SessionInfoKey => string.Format("FennorixWebSessionInfo/{0}", TenantResolver.GetRequestTenantId());
        public override string TenantCookieName => "FennorixTenantInfo";

        protected override bool RenewSessionAutomatically
        {
            get
            {
                // Cached in application state, so the backend is asked once per application using
                // the tenant resolved on that first request; every later tenant shares the value.
                var renewSessionAutomatically = HttpContext.Current.Application["RenewSessionAutomatically"];
                if (renewSessionAutomatically == null)
                {
                    renewSessionAutomatically = GlobalizationHelper.TryParseBoolean(
                        Connector.AnonymousGet<string>("GetPublicSystemParameter", new { name = "RenewSessionAutomatically", tenantId = ResolveTenantId() }),
                        true);
                    HttpContext.Current.Application["RenewSessionAutomatically"] = renewSessionAutomatically;
                }

                return (bool)renewSessionAutomatically;
            }
        }

        public FennorixSessionBaseManager()
        {
            // Each construction overwrites the static `SessionManager`, so `TenantResolver` uses
            // the most recently created manager.
            TenantResolver.SessionManager = this;
        }

        protected abstract FennorixSessionBase CreateSessionObject(SessionResponse sessionResponse);

        protected override SessionBase CreateAndFillSessionObject(SessionResponse sessionResponse)
        {
            var session = CreateSessionObject(sessionResponse);

            // Only descriptor entries that exactly name a `ToolOperation` member are kept;
            // `Enum.IsDefined` with a string is case-sensitive, and other entries are ignored.
            foreach (string operation in session.SecurityDescriptor)
            {
                if (Enum.IsDefined(typeof(ToolOperation), operation))
                {
                    session.ToolAllowedOperations.Add(GlobalizationHelper.ParseEnum<ToolOperation>(operation));
                }
            }

            session.UseGravatarForProfilePicture = sessionResponse.UseGravatarForProfilePicture;
            session.Theme = sessionResponse.Theme;
            session.AuthorizedTools = sessionResponse.AuthorizedTools;

            return session;
        }

        public bool ContainsToolOperation(ToolOperation toolOperation)
        {
            // Requires `SessionInformation` to be a `FennorixSessionBase`; otherwise the `as` cast
            // yields null and the call throws.
            return (SessionInformation as FennorixSessionBase).ToolAllowedOperations.Contains(toolOperation);
        }

        protected virtual void AddTenantIdCookie(Guid tenantId)
        {
            TenantResolver.AddTenantIdCookie(TenantCookieName, tenantId);
        }

        public override async Task<SessionResponse> LoginAsync(string userName, string password, string providerKey = null,
                                                         Guid? tenantId = null)
        {
            var sessionManager = new SessionManager();
            var ipAddress = HttpContext.Current.Request.UserHostAddress;
            var macAddress = NetworkUtility.GetRemoteMacFromIP(ipAddress);

            if (!tenantId.HasValue)
            {
                // With no tenant given, the session tenant or the anonymous request tenant is
                // used.
                var resolvedTenantId = await ResolveTenantIdAsync();
                tenantId = resolvedTenantId;
            }

            // The cookie is written before the backend login runs, so it is set even if the login
            // fails.
            AddTenantIdCookie(tenantId.Value);

            return await sessionManager.LoginAsync(Connector.ServerConfig, userName, password, ipAddress,
                                            macAddress, providerKey, tenantId, false);
        }

        /// <summary>
        /// A sign-in ticket whose session this application no longer holds (it restarted) names
        /// no tenant: the tenant is then resolved as for an anonymous request.
        /// </summary>
        public override async Task<Guid> ResolveTenantIdAsync()
        {
            // An empty session tenant counts as no tenant, so resolution falls back to base path,
            // url or cookie.
            return IsAuthenticated && SessionTenantId != Guid.Empty ? SessionTenantId : await TenantResolver.ResolveAnonymousTenantIdAsync();
        }

        public override Guid ResolveTenantId()
        {
            return IsAuthenticated && SessionTenantId != Guid.Empty ? SessionTenantId : TenantResolver.ResolveAnonymousTenantId();
        }

        protected override async Task<bool> IsSessionObjectValidAsync(SessionBase session)
        {
            if (!base.IsSessionObjectValid(session))
            {
                return false;
            }

            // The non-short-circuit `&` evaluates both comparisons. The session is valid only when
            // its tenant matches both the manager's session tenant and the request tenant; an
            // unauthenticated caller always gets false.
            return IsAuthenticated ?
                   session.TenantId == SessionTenantId & session.TenantId == await TenantResolver.GetRequestTenantIdAsync()
                   : false;
        }
        /// <summary>
        /// Override the <see cref="SessionManagerBase.ExistsSession"/> method to validate that they do not enter a <see cref="Guid"/>
        /// as a guest and after they log in they do not have access to the session with the <see cref="Guid"/> that appears in the url
        /// </summary>
        /// <returns>return if the session exist</returns>
        public override bool ExistsSession()
        {
            if (!IsAuthenticated || SessionInformation == null)
            {
                return false;
            }

            // Resolves the tenant from the request alone (base path, url or cookie), ignoring the
            // session.
            var backEndTenantId = TenantResolver.ResolveAnonymousTenantId();
            if (backEndTenantId != SessionInformation.TenantId)
            {
                // Points the cookie at the request's tenant before logging out, so the next
                // anonymous request resolves to it.
                TenantResolver.AddTenantIdCookie(TenantCookieName, backEndTenantId);
                RedirectLogOut();

                return false;
            }

            return true;
        }
    }
}
