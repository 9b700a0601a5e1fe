using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Security;
using Qframework.BackEnd.Messages.Security;
using Qframework.Client;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Web.Mvc.Providers;
using ClientSessionManager = Qframework.Client.Session.SessionManager;

namespace Qframework.Web.Mvc.SessionManagement
{
    /// <summary>
    /// A site's access to its back-end session. The signed-in state is the forms authentication
    /// ticket; the session the back end opened is kept in the ASP.NET session under SessionInfoKey.
    /// The Connector calls the back end with the current session and tenant.
    /// </summary>
    public abstract class SessionManagerBase
    {
        public const string GuestUserIpAddressHeader = "GuestUserIpAddress";

        private Connector connector;

        /// <summary>
        /// The back-end client; it reads the session and tenant of the request it is called in.
        /// </summary>
        public virtual Connector Connector => connector ?? (connector = CreateConnector());

        /// <summary>
        /// The back-end API, from the site's serverConfiguration section.
        /// </summary>
        protected virtual ServerConfig ServerConfig => ServerConfigurationSection.GetConfig().ToServerConfig();

        protected virtual string SessionInfoKey => "QframeworkWebSessionInfo";

        public virtual string TenantCookieName => "QframeworkTenantInfo";

        /// <summary>
        /// Whether an expired back-end session is renewed for a still signed-in user.
        /// </summary>
        protected virtual bool RenewSessionAutomatically => false;

        public virtual bool IsIntegratedSecurityEnabled => ServerConfigurationSection.GetConfig().IntegratedSecurity;

        /// <summary>
        /// The back-end session of this request's user; null when there is none.
        /// </summary>
        public SessionBase SessionInformation
        {
            get { return HttpContext.Current?.Session?[SessionInfoKey] as SessionBase; }
            protected set
            {
                var session = HttpContext.Current?.Session;
                if (session == null)
                {
                    return;
                }

                if (value == null)
                {
                    session.Remove(SessionInfoKey);
                    session.Remove(SessionTenantKey);
                }
                else
                {
                    // The tenant first: a signed-in user's SessionInfoKey is made from it.
                    session[SessionTenantKey] = value.TenantId;
                    session[SessionInfoKey] = value;
                }
            }
        }

        /// <summary>
        /// True when the request carries a valid sign-in ticket.
        /// </summary>
        public bool IsAuthenticated => HttpContext.Current?.User?.Identity?.IsAuthenticated == true;

        /// <summary>
        /// A guest holds a back-end session without having signed in.
        /// </summary>
        public bool IsGuest => !IsAuthenticated && SessionInformation != null;

        /// <summary>
        /// The tenant of the back-end session, kept beside it under a key of its own: a subclass's
        /// SessionInfoKey may name the tenant, which is resolved from this value.
        /// </summary>
        public Guid SessionTenantId => HttpContext.Current?.Session?[SessionTenantKey] as Guid? ?? Guid.Empty;

        private const string SessionTenantKey = "QframeworkWebSessionTenant";

        public Guid SessionUserId => SessionInformation?.UserId ?? Guid.Empty;

        public string CurrentUserLogOnName => SessionInformation?.UserName ?? HttpContext.Current?.User?.Identity?.Name;

        /// <summary>
        /// True when the session is still valid, renewing it when that is allowed.
        /// </summary>
        public bool RenewSessionInformation => TryRenewSession() != null;

        protected abstract SessionBase CreateAndFillSessionObject(SessionResponse sessionResponse);

        protected virtual Connector CreateConnector()
        {
            return new Connector(ServerConfig, () => SessionInformation?.SessionId ?? Guid.Empty, GetConnectorTenantId, GetConnectorHeaders);
        }

        public virtual Guid ResolveTenantId()
        {
            return SessionTenantId;
        }

        public virtual Task<Guid> ResolveTenantIdAsync()
        {
            return Task.FromResult(ResolveTenantId());
        }

        /// <summary>
        /// Opens a back-end session for the user in the tenant (the request's tenant when none is
        /// given). Null user name and password ask for the caller's integrated identity.
        /// </summary>
        public virtual async Task<SessionResponse> LoginAsync(string userName, string password, string providerKey = null, Guid? tenantId = null)
        {
            var ipAddress = HttpContext.Current?.Request.UserHostAddress;
            var tenant = tenantId ?? await ResolveTenantIdAsync();
            return await new ClientSessionManager().LoginAsync(Connector.ServerConfig, userName, password, ipAddress, null, providerKey, tenant, false);
        }

        /// <summary>
        /// Signs the user in at the back end and keeps the new session; null when the back end
        /// opened none.
        /// </summary>
        public async Task<SessionBase> CreateNewSessionAsync(string userName = null, string password = null)
        {
            return StoreSession(await LoginAsync(userName, password));
        }

        /// <summary>
        /// Opens the session of a user an external provider authenticated.
        /// </summary>
        public async Task<SessionBase> CreateNewExternalSession(string userName, string providerKey, Guid tenantId)
        {
            return StoreSession(await LoginAsync(userName, null, providerKey, tenantId));
        }

        /// <summary>
        /// Opens the session of the user named in the OAuth authentication cookie and returns that
        /// user name; null when the request has no such cookie.
        /// </summary>
        public async Task<string> CreateNewExternalSession(string providerKey, Guid tenantId)
        {
            var cookie = HttpContext.Current?.Request.Cookies[await GetOAuthAuthenticationCookieName()];
            if (cookie == null || string.IsNullOrEmpty(cookie.Value))
            {
                return null;
            }

            var userName = HttpUtility.UrlDecode(cookie.Value);
            return await CreateNewExternalSession(userName, providerKey, tenantId) == null ? null : userName;
        }

        public virtual async Task<string> GetOAuthAuthenticationCookieName()
        {
            return "QframeworkOAuth" + (await ResolveTenantIdAsync()).ToString("N");
        }

        /// <summary>
        /// Forgets the session here, then closes it at the back end; a back end that cannot be
        /// reached does not keep the user signed in.
        /// </summary>
        public async Task ClearSessionAsync()
        {
            var session = SessionInformation;
            SessionInformation = null;
            if (session == null)
            {
                return;
            }

            try
            {
                await new ClientSessionManager().LogoutAsync(Connector.ServerConfig, session.SessionId, session.TenantId);
            }
            catch (Exception ex)
            {
                Tracer.Instance.Trace(ex);
            }
        }

        public virtual bool ExistsSession()
        {
            return IsAuthenticated && IsSessionObjectValid(SessionInformation);
        }

        /// <summary>
        /// The valid session, renewed from the back end when it expired and renewal is on; null
        /// when there is no usable session.
        /// </summary>
        public SessionBase TryRenewSession()
        {
            var session = SessionInformation;
            if (IsSessionObjectValid(session))
            {
                return session;
            }

            if (session == null || !IsAuthenticated || !RenewSessionAutomatically)
            {
                return null;
            }

            var response = Connector.Get<SessionResponse>("GetSessionInfo", new { sessionId = session.SessionId });
            return response == null ? null : StoreSession(response);
        }

        protected virtual bool IsSessionObjectValid(SessionBase session)
        {
            return session != null
                   && (session.ExpirationDate == DateTime.MinValue || session.ExpirationDate.ToUniversalTime() > TimestampFactory.Instance.UTCNow);
        }

        protected virtual Task<bool> IsSessionObjectValidAsync(SessionBase session)
        {
            return Task.FromResult(IsSessionObjectValid(session));
        }

        /// <summary>
        /// Signs the user out here and sends the browser to the sign-in page.
        /// </summary>
        protected void RedirectLogOut()
        {
            FormsAuthentication.SignOut();
            SessionInformation = null;
            var response = HttpContext.Current?.Response;
            if (response != null && !response.IsRequestBeingRedirected)
            {
                response.Redirect(FormsAuthentication.LoginUrl, false);
            }
        }

        public SessionBase StoreSession(SessionResponse response)
        {
            if (response == null || response.SessionId == Guid.Empty)
            {
                return null;
            }

            var session = CreateAndFillSessionObject(response);
            SessionInformation = session;
            return session;
        }

        private Guid GetConnectorTenantId()
        {
            return HttpContext.Current == null ? SessionTenantId : ResolveTenantId();
        }

        /// <summary>
        /// A guest's calls carry the guest's address, which the back end checks guest tokens
        /// against.
        /// </summary>
        private Dictionary<string, string> GetConnectorHeaders()
        {
            var request = HttpContext.Current?.Request;
            return IsGuest && request != null
                ? new Dictionary<string, string> { { GuestUserIpAddressHeader, request.UserHostAddress } }
                : null;
        }
    }
}
