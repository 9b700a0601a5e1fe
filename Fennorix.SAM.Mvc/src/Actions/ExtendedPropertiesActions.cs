using Fennorix.Mvc.Actions;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.SAM.Mvc.Actions
{
    /// <summary>
    /// Calls the Backend API's system administration operations by name through the session manager's connector.
    /// </summary>
    public class ExtendedPropertiesActions : WebActions
    {
        public ExtendedPropertiesActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }
    }
}
