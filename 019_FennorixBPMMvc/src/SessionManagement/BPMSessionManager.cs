using Fennorix.Mvc.SessionManagement;
using Qframework.BackEnd.Messages.Security;

namespace Fennorix.BPM.Mvc.SessionManagement
{
    /// <summary>
    /// Session manager of the process designer: its sessions are <see cref="BPMSession"/>s.
    /// </summary>
    public class BPMSessionManager : FennorixSessionBaseManager<BPMSession>
    {
        protected override FennorixSessionBase CreateSessionObject(SessionResponse sessionResponse)
        {
            return new BPMSession(sessionResponse);
        }
    }
}
