using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's chart operations of the Backend API.
    /// </summary>
    public class ChartActions : FennorixActions
    {
        public ChartActions()
        {
        }

        public ChartActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }
    }
}
