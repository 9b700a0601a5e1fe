using Fennorix.Mvc.SessionManagement;
using Qframework.BackEnd.Messages.Security;

namespace Fennorix.SAM.Mvc.SessionManagement
{
    /// <summary>
    /// The system admin site's session manager: its sessions are <see cref="SAMSession"/>s.
    /// </summary>
    public class SAMSessionManager : FennorixSessionBaseManager<SAMSession>
    {
        protected override FennorixSessionBase CreateSessionObject(SessionResponse sessionResponse)
        {
            return new SAMSession(sessionResponse);
        }
    }
}
