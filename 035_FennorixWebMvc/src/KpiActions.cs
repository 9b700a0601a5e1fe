using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's kpi operations of the Backend API.
    /// </summary>
    public class KpiActions : FennorixActions
    {
        public KpiActions()
        {
        }

        public KpiActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }
    }
}
