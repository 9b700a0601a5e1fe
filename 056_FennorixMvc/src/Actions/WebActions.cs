/*
 * Base class holding the session manager that derived action classes use for their connector
 * calls.
 */
using Qframework.Web.Mvc.Providers;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.Mvc.Actions
{
    public class WebActions
    {
        protected virtual SessionManagerBase SessionManager { get; set; }

        public WebActions(SessionManagerBase sessionManager)
        {
            this.SessionManager = sessionManager;
        }
    }
}
