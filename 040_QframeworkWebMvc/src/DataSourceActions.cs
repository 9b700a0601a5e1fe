using Qframework.Web.Mvc.SessionManagement;

namespace Qframework.Web.Mvc
{
    /// <summary>
    /// Reads data sources (security members) through the session manager's connector.
    /// </summary>
    public class DataSourceActions
    {
        public DataSourceActions(SessionManagerBase sessionManager)
        {
            SessionManager = sessionManager;
        }

        protected SessionManagerBase SessionManager { get; }
    }
}
