using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's dashboard operations of the Backend API.
    /// </summary>
    public class DashboardActions : FennorixActions
    {
        public DashboardActions()
        {
        }

        public DashboardActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }
    }
}
