using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's navigation operations of the Backend API.
    /// </summary>
    public class NavigationActions : FennorixActions
    {
        public NavigationActions()
        {
        }

        public NavigationActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }
    }
}
