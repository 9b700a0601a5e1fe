using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's flow operations of the Backend API.
    /// </summary>
    public class FlowActions : FennorixActions
    {
        public FlowActions()
        {
        }

        public FlowActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }

        /// <summary>
        /// Ends the steps that wait for the guest's external signature named by the token.
        /// </summary>
        public void FinalizeWaitingStepsAsGuest(string token)
        {
            SessionManager.Connector.Put("FinalizeWaitingStepsAsGuest", new { Token = token });
        }
    }
}
