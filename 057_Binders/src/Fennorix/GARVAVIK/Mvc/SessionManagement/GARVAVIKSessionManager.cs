using Fennorix.Mvc.SessionManagement;
using Qframework.BackEnd.Messages.Security;

namespace Fennorix.GARVAVIK.Mvc.SessionManagement
{
    /// <summary>
    /// The organization admin site's session manager: its sessions are <see cref="GARVAVIKSession"/>s.
    /// </summary>
    public class GARVAVIKSessionManager : FennorixSessionBaseManager<GARVAVIKSession>
    {
        protected override FennorixSessionBase CreateSessionObject(SessionResponse sessionResponse)
        {
            return new GARVAVIKSession(sessionResponse);
        }
    }
}
