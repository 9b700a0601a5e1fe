using Fennorix.BPM.Mvc.SessionManagement;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// Base of the designer's actions: they reach the back end through the session manager's
    /// connector, by operation name.
    /// </summary>
    public abstract class BPMActions
    {
        private BPMSessionManager sessionManager;

        protected BPMActions()
        {
        }

        protected BPMActions(BPMSessionManager sessionManager)
        {
            this.sessionManager = sessionManager;
        }

        /// <summary>
        /// The given manager, else the current request's.
        /// </summary>
        protected BPMSessionManager SessionManager => sessionManager ?? (sessionManager = SessionManagerHelper.GetSessionManager<BPMSessionManager>());
    }
}
