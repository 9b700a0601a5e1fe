using Fennorix.Mvc.Actions;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.SAM.Mvc.Actions
{
    /// <summary>
    /// Calls the Backend API's system administration operations by name through the session manager's connector.
    /// </summary>
    public class MultitenancyActions : WebActions
    {
        public MultitenancyActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }
    }
}
