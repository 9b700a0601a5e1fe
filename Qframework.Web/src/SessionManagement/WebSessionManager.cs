using System;
using System.Web.Configuration;
using System.Text;
using System.Web;
using Qframework.BackEnd.Messages.Security;
using Qframework.Client;
using Qframework.Client.Session;
using Qframework.Common.Exceptions;

namespace Qframework.Web.SessionManagement
{
    /// <summary>
    /// The back-end session of a WebForms application's caller, kept in the ASP.NET session. It is
    /// opened with the credentials the caller authenticated with (HTTP Basic, as the web server
    /// asks for them), through the Backend API that the appSettings BackendUrl, BackendController
    /// and BackendToolName name; the tenant is the appSetting BackendTenantId, else the default one.
    /// </summary>
    public static class WebSessionManager
    {
        private const string SessionInfoKey = "QframeworkWebSessionInfo";

        public static ServerConfig ServerConfig => new ServerConfig(WebConfigurationManager.AppSettings["BackendUrl"], WebConfigurationManager.AppSettings["BackendToolName"], WebConfigurationManager.AppSettings["BackendController"]);

        /// <summary>
        /// The caller's session, opened on its first call.
        /// </summary>
        public static SessionResponse SessionInformation
        {
            get
            {
                var context = HttpContext.Current;
                if (context.Session[SessionInfoKey] is SessionResponse session)
                {
                    return session;
                }

                session = Login(context);
                context.Session[SessionInfoKey] = session;
                return session;
            }
        }

        /// <summary>
        /// The Backend API as the caller's session.
        /// </summary>
        public static Connector Connector
        {
            get
            {
                var session = SessionInformation;
                return new Connector(ServerConfig, () => session.SessionId, () => session.TenantId);
            }
        }

        private static SessionResponse Login(HttpContext context)
        {
            var header = context.Request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotAuthorizedException("The caller did not authenticate.");
            }

            var credentials = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim())).Split(new[] { ':' }, 2);
            var tenant = WebConfigurationManager.AppSettings["BackendTenantId"];
            return new SessionManager().LoginAsync(ServerConfig, credentials[0], credentials.Length > 1 ? credentials[1] : string.Empty,
                context.Request.UserHostAddress, null, null, string.IsNullOrEmpty(tenant) ? (Guid?)null : new Guid(tenant), false).GetAwaiter().GetResult();
        }
    }
}
