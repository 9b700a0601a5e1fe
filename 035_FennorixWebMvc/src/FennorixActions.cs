using Fennorix.Mvc.Actions;
using Fennorix.Web.Mvc.SessionManagement;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// Base of the portal's action classes: each calls the Backend API by operation name through
    /// the session manager's Connector.
    /// </summary>
    public class FennorixActions : WebActions
    {
        /// <summary>
        /// Takes the application's portal session manager.
        /// </summary>
        public FennorixActions() : this(SessionManagerHelper.GetSessionManager<FennorixSessionManager>())
        {
        }

        public FennorixActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }
    }
}
