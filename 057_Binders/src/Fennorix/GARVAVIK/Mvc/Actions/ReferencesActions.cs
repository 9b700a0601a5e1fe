using Fennorix.Mvc.Actions;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.GARVAVIK.Mvc.Actions
{
    /// <summary>
    /// Calls the Backend API's organization operations by name through the session manager's connector.
    /// </summary>
    public class ReferencesActions : WebActions
    {
        public ReferencesActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }
    }
}
