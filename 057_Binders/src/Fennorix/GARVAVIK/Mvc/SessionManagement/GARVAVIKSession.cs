using Fennorix.Mvc.SessionManagement;
using Qframework.BackEnd.Messages.Security;

namespace Fennorix.GARVAVIK.Mvc.SessionManagement
{
    /// <summary>
    /// The session of a user of the organization admin site.
    /// </summary>
    public class GARVAVIKSession : FennorixSessionBase
    {
        public GARVAVIKSession(SessionResponse session) : base(session)
        {
        }
    }
}
