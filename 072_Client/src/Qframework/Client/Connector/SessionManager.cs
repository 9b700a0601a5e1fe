using System;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Qframework.BackEnd.Messages.Security;
using Qframework.Common;

namespace Qframework.Client.Session
{
    /// <summary>
    /// Opens and closes back-end sessions for a client. The credentials travel in
    /// SessionRequest.Credentials as the UTF-8 JSON of { UserName, Password, ProviderKey }; a null
    /// user name asks for a session of the caller's integrated (Windows) identity.
    /// </summary>
    public class SessionManager
    {
        public const string NewSessionOperation = "GetNewSession";
        public const string CloseSessionOperation = "CloseSession";

        public async Task<SessionResponse> LoginAsync(ServerConfig serverConfig, string userName, string password, string ipAddress,
                                                      string macAddress, string providerKey, Guid? tenantId, bool singleToolSession)
        {
            // A null tenant becomes Guid.Empty, which is then not sent as a header. ToolVersion is
            // this library's assembly version.
            var request = new SessionRequest
            {
                CultureName = CultureInfo.CurrentCulture.Name,
                UICultureName = CultureInfo.CurrentUICulture.Name,
                Credentials = EncodeCredentials(userName, password, providerKey),
                ToolName = serverConfig.ToolName,
                ToolVersion = typeof(SessionManager).Assembly.GetName().Version.ToString(),
                SingleToolSession = singleToolSession,
                IPAddress = ipAddress,
                MacAddress = macAddress,
                TenantId = tenantId.GetValueOrDefault()
            };

            // Each call builds a new dispatcher, and so a new HttpClient. It throws when the
            // config has no Url.
            var dispatcher = new HttpActionDispatcher(serverConfig);
            // No session header goes out, since the session is being requested.
            return await dispatcher.ExecuteAsync<SessionResponse>(NewSessionOperation, request, Guid.Empty, request.TenantId, HttpMethod.POST).ConfigureAwait(false);
        }

        public async Task LogoutAsync(ServerConfig serverConfig, Guid sessionId, Guid tenantId)
        {
            // The session goes in both the body and the header. The reply is read as object and
            // discarded.
            var request = new CloseSessionRequest { SessionId = sessionId, ToolName = serverConfig.ToolName };
            var dispatcher = new HttpActionDispatcher(serverConfig);
            await dispatcher.ExecuteAsync<object>(CloseSessionOperation, request, sessionId, tenantId, HttpMethod.POST).ConfigureAwait(false);
        }

        public static byte[] EncodeCredentials(string userName, string password, string providerKey)
        {
            // Null fields are written as JSON nulls, e.g.
            // {"UserName":null,"Password":null,"ProviderKey":null} for an integrated-identity
            // login.
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { UserName = userName, Password = password, ProviderKey = providerKey }));
        }
    }
}
