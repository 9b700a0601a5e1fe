using Fennorix.Mvc.SessionManagement;
using Qframework.BackEnd.Messages.Security;

namespace Fennorix.BPM.Mvc.SessionManagement
{
    /// <summary>
    /// The session of a user of the process designer.
    /// </summary>
    public class BPMSession : FennorixSessionBase
    {
        public BPMSession(SessionResponse session) : base(session)
        {
        }
    }
}
