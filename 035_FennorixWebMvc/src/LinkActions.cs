using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's link operations of the Backend API.
    /// </summary>
    public class LinkActions : FennorixActions
    {
        public LinkActions()
        {
        }

        public LinkActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }
    }
}
