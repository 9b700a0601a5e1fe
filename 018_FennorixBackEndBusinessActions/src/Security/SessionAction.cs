/*
 * Turns logon requests into stored sessions and reads or closes sessions by id. GetNewSession
 * decodes the credentials, picks the tenant and has ValidateUser check the name and password
 * against the user store, or, for a name prefixed with an enabled directory provider, against that
 * directory. It then requires the AccessTool operation for the requested tool before creating the
 * session and writing a login entry. GetSessionInfo and CloseSession first load the session
 * through an adapter with no tenant, then use the session's own tenant. ToResponse shapes each
 * session and user into the response returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BusinessLayer.DirectoryServices;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Fennorix.Common;
using Fennorix.Common.Configuration;
using Fennorix.DataLayer;
using Newtonsoft.Json;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages.Security;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;
using Qframework.Common.Security.Cryptography;

namespace Fennorix.BackEnd.BusinessActions.Security
{
    /// <summary>
    /// Opens, reads and closes the sessions of a tenant's users. The credentials of a new session
    /// are the UTF-8 JSON of { UserName, Password, ProviderKey }; a request without a tenant logs on
    /// to the default tenant.
    /// </summary>
    public partial class SessionAction : BaseActionWithSession
    {
        /// <summary>
        /// Only UserName and Password are read from the credentials JSON; Json.NET skips other
        /// properties such as ProviderKey.
        /// </summary>
        private class Credentials
        {
            public string UserName { get; set; }
            public string Password { get; set; }
        }

        public SessionAction(Guid actionId) : base(actionId)
        {
        }

        public SessionResponse GetNewSession(SessionRequest req)
        {
            // Null credentials give an empty Credentials object, whose missing user name
            // ValidateUser then refuses with InvalidCredentials.
            Credentials credentials = req.Credentials == null ? new Credentials()
                : JsonConvert.DeserializeObject<Credentials>(Encoding.UTF8.GetString(req.Credentials));
            using (var context = new DataAccessContext())
            {
                // With no tenant in the request, Single requires exactly one default tenant; none
                // or several throw InvalidOperationException.
                Guid tenantId = req.TenantId != Guid.Empty ? req.TenantId
                    : DataAdapterFactory.Instance.GetTenantDataAdapter().GetTenants(context).Single(t => t.IsDefault).Id;
                // ValidateUser opens its own data context; the id it returns is then filled into a
                // full User from the chosen tenant's store.
                var user = new User { Id = ValidateUser(new ValidateUserRequest { TenantId = tenantId, UserName = credentials.UserName, Password = credentials.Password }) };
                var users = DataAdapterFactory.Instance.GetUserDataAdapter(tenantId);
                users.Fill(user, context);

                List<string> toolOperations = users.GetToolSecurityDescriptor(user, req.ToolName, context);
                // Without AccessTool among the tool's operations no session is created, and the
                // message names the tool through its [name] placeholder.
                if (!toolOperations.Contains(ToolOperation.AccessTool.ToString()))
                    throw new FunctionalException(Resources.NotAuthorizedToAccessTool.Replace("[name]", req.ToolName));

                var sessions = DataAdapterFactory.Instance.GetSessionDataAdapter(tenantId);
                // The lease, in minutes, is the tenant's SessionLeaseTime parameter with 30 as its
                // fallback; ToResponse adds it to the creation time.
                int leaseTime = FennorixSystemConfiguration.Instance.GetSystemParameterInt("SessionLeaseTime", tenantId, 30);
                // The session records only the requested tool's operations, keyed by the tool
                // name.
                SessionInfo session = sessions.CreateNewSession(user, leaseTime,
                    new Dictionary<string, List<string>> { { req.ToolName, toolOperations } }, req.IPAddress, req.MacAddress, context);
                // The login entry takes the session's own creation time as its timestamp.
                sessions.WriteToolLogEntry(new ToolLogEntry
                {
                    SessionId = session.Id,
                    UserId = user.Id,
                    ToolName = req.ToolName,
                    ToolVersion = req.ToolVersion,
                    EventType = SessionEventType.LoginSuccess,
                    Timestamp = session.TimeCreated
                }, context);
                return ToResponse(session, user);
            }
        }

        /// <summary>
        /// The id of the enabled user whose password matches; an unknown user and a wrong password
        /// are refused alike.
        /// </summary>
        public Guid ValidateUser(ValidateUserRequest req)
        {
            // Checked before any lookup, so an empty name or password never reaches the store or a
            // directory.
            if (string.IsNullOrEmpty(req.UserName) || string.IsNullOrEmpty(req.Password))
                throw new FunctionalException(Resources.InvalidCredentials);
            var user = new User { LoginName = req.UserName };
            using (var context = new DataAccessContext())
            {
                // The sites' login pages name the user by his provider (PROVIDER\login); the
                // platform's own provider's users log on by their login alone, an enabled
                // directory's users by the directory's logon, as the imported user.
                int slash = req.UserName.IndexOf('\\');
                // A prefix needs at least one character before the backslash; a name without one,
                // or starting with one, goes straight to the login lookup as a whole. "CORP\login"
                // gives the prefix "CORP" and the login "login".
                if (slash > 0)
                {
                    // The prefix is set as both FQDN and NetBIOS name, so the adapter can match
                    // the provider on either.
                    var provider = new SecurityProvider { Fqdn = req.UserName.Substring(0, slash), NetBiosName = req.UserName.Substring(0, slash) };
                    if (DataAdapterFactory.Instance.GetSecurityProviderDataAdapter(req.TenantId).FillForFqdnOrNetBiosName(provider, context))
                    {
                        // A known but disabled directory provider, like an unknown prefix, falls
                        // through to the login lookup with the full prefixed name.
                        if (provider.DirectoryType == DirectoryServicesType.Fennorix.ToString())
                            user.LoginName = req.UserName.Substring(slash + 1);
                        else if (provider.Enabled)
                            return ValidateDirectoryUser(req, provider, context);
                    }
                }
                // An unknown login and a wrong password end in the same exception, so the message
                // does not tell which one failed.
                if (!DataAdapterFactory.Instance.GetUserDataAdapter(req.TenantId).FillForLogon(user, context)
                    || !PasswordHasher.Verify(req.Password, user.PasswordHash))
                    throw new FunctionalException(Resources.InvalidCredentials);
            }
            // Enabled is checked only after the password matches, so UnableToLogon is returned
            // only for correct credentials.
            if (!user.Enabled)
                throw new FunctionalException(Resources.UnableToLogon);
            return user.Id;
        }

        /// <summary>
        /// The id of the enabled user the directory imported (named "NETBIOS\login" with domain export,
        /// else by his login) once the provider's directory logs him on.
        /// </summary>
        private static Guid ValidateDirectoryUser(ValidateUserRequest req, SecurityProvider provider, DataAccessContext context)
        {
            // A row of a fresh message carries the stored provider's settings to
            // DirectoryServiceFactory.GetService, in the shape the provider rows use.
            SecurityProviderMessage.SecurityProviderRow row = new SecurityProviderMessage().SecurityProvider.NewSecurityProviderRow();
            row.ServiceType = provider.DirectoryType;
            row.FQDN = provider.Fqdn;
            row.NetBiosName = provider.NetBiosName;
            row.AdditionalInfo = provider.AdditionalInfo ?? string.Empty;
            row.ClientId = provider.ClientId;
            row.AuthorityAudience = provider.AuthorityAudience;
            row.DirectoryId = provider.DirectoryId;
            string localLogon;
            // The full request name, prefix included, goes to the directory; localLogon receives
            // the name the directory reports back.
            if (!DirectoryServiceFactory.GetService(row).LogOnUser(req.UserName, req.Password, out localLogon))
                throw new FunctionalException(Resources.InvalidCredentials);
            var users = DataAdapterFactory.Instance.GetUserDataAdapter(req.TenantId);
            var user = new User { LoginName = provider.NetBiosName + "\\" + localLogon };
            // Looks first for "NETBIOS\localLogon", then for localLogon alone; the assignment
            // inside the second call leaves user as the last one tried. NetBIOS "CORP" and logon
            // "login" try "CORP\login", then "login".
            if (!users.FillForLogon(user, context) && !users.FillForLogon(user = new User { LoginName = localLogon }, context))
                throw new FunctionalException(Resources.InvalidCredentials);
            if (!user.Enabled)
                throw new FunctionalException(Resources.UnableToLogon);
            return user.Id;
        }

        public SessionResponse GetSessionInfo(Guid sessionId)
        {
            var session = new SessionInfo { Id = sessionId };
            using (var context = new DataAccessContext())
            {
                // The session is read with no tenant since its tenant is not yet known; a session
                // that is not found leaves UserId empty, which is reported as expired.
                DataAdapterFactory.Instance.GetSessionDataAdapter(Guid.Empty).Fill(session, context);
                if (session.UserId == Guid.Empty)
                    throw new SessionExpiredException(Qframework.Common.Properties.Resources.SessionExpired);
                var user = new User { Id = session.UserId };
                // The user is read from the session's own tenant.
                DataAdapterFactory.Instance.GetUserDataAdapter(session.TenantId).Fill(user, context);
                return ToResponse(session, user);
            }
        }

        public void CloseSession(CloseSessionRequest req)
        {
            var session = new SessionInfo { Id = req.SessionId };
            using (var context = new DataAccessContext())
            {
                var sessions = DataAdapterFactory.Instance.GetSessionDataAdapter(Guid.Empty);
                sessions.Fill(session, context);
                // An unknown or already closed session is ignored without error.
                if (session.UserId == Guid.Empty)
                    return;
                // The adapter is taken again for the session's tenant before dropping the session
                // and writing the logout entry.
                sessions = DataAdapterFactory.Instance.GetSessionDataAdapter(session.TenantId);
                sessions.Drop(session, context);
                sessions.WriteToolLogEntry(new ToolLogEntry
                {
                    SessionId = session.Id,
                    UserId = session.UserId,
                    ToolName = req.ToolName,
                    EventType = SessionEventType.Logout,
                    Timestamp = TimestampFactory.Instance.UTCNow
                }, context);
            }
        }

        private static SessionResponse ToResponse(SessionInfo session, User user)
        {
            // SessionExpiresOn is the creation time plus LeaseDuration minutes, so a session
            // created at 10:00 with a lease of 30 expires at 10:30; SecurityDescriptor joins the
            // operations of every tool in the session into one array.
            return new SessionResponse
            {
                SessionId = session.Id,
                TenantId = session.TenantId,
                UserId = user.Id,
                UserName = user.Name,
                UserEmail = user.Email,
                CultureName = session.Culture.Name,
                UICultureName = session.UICulture.Name,
                SessionExpiresOn = session.TimeCreated.AddMinutes(session.LeaseDuration),
                SecurityDescriptor = session.SecurityDescriptors.SelectMany(tool => tool.Value).ToArray(),
                IPAddress = session.IPAddress,
                MacAddress = session.MacAddress
            };
        }
    }
}
