using Fennorix.Mvc.Multitenancy;
using Fennorix.Mvc.SessionManagement;
using Qframework.BackEnd.Messages.Security;

namespace Fennorix.BPM.Mvc.SessionManagement
{
    /// <summary>
    /// Session manager of the process designer: its sessions are <see cref="BPMSession"/>s.
    /// </summary>
    public class BPMSessionManager : FennorixSessionBaseManager<BPMSession>
    {
        /// <summary>
        /// Keyed by the tenant of the request's URL or cookie: the request's tenant of a signed-in
        /// user is the session's tenant, which is read under this key.
        /// </summary>
        protected override string SessionInfoKey => string.Format("FennorixWebSessionInfo/{0}", TenantResolver.ResolveAnonymousTenantId());

        protected override FennorixSessionBase CreateSessionObject(SessionResponse sessionResponse)
        {
            return new BPMSession(sessionResponse);
        }
    }
}
