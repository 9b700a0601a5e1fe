using Fennorix.Mvc.SessionManagement;
using Qframework.BackEnd.Messages.Security;

namespace Fennorix.Web.Mvc.SessionManagement
{
    /// <summary>
    /// The portal's session manager: its sessions are <see cref="FennorixSession"/>s.
    /// </summary>
    public class FennorixSessionManager : FennorixSessionBaseManager<FennorixSession>
    {
        protected override FennorixSessionBase CreateSessionObject(SessionResponse sessionResponse)
        {
            return new FennorixSession(sessionResponse);
        }

        /// <summary>
        /// The user's portal session, with its theme, tools and picture preference.
        /// </summary>
        public new FennorixSession SessionInformation => base.SessionInformation as FennorixSession;
    }
}
