using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's notification operations of the Backend API.
    /// </summary>
    public class NotificationActions : FennorixActions
    {
        public NotificationActions()
        {
        }

        public NotificationActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }
    }
}
