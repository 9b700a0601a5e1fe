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
    }
}
