using Fennorix.Mvc.SessionManagement;
using Qframework.BackEnd.Messages.Security;

namespace Fennorix.SAM.Mvc.SessionManagement
{
    /// <summary>
    /// The session of a user of the system admin site.
    /// </summary>
    public class SAMSession : FennorixSessionBase
    {
        public SAMSession(SessionResponse session) : base(session)
        {
        }
    }
}
