using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's view operations of the Backend API.
    /// </summary>
    public class ViewActions : FennorixActions
    {
        public ViewActions()
        {
        }

        public ViewActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }
    }
}
