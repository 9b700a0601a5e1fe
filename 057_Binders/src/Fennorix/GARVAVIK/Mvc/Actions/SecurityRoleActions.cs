using Fennorix.Mvc.Actions;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.GARVAVIK.Mvc.Actions
{
    /// <summary>
    /// Calls the Backend API's organization operations by name through the session manager's connector.
    /// </summary>
    public class SecurityRoleActions : WebActions
    {
        public SecurityRoleActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }
    }
}
