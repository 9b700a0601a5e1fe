/*
 * Base for the BPM site controllers. It takes the BPM session manager when the controller is
 * constructed and exposes action objects to derived controllers. Backend, integration and built-in
 * integration actions are shared singletons. Package, security and data source actions are built
 * lazily around the session manager, once per controller instance.
 */
using Fennorix.BPM.Mvc.Actions;
using Fennorix.BPM.Mvc.SessionManagement;
using Fennorix.Shared.Mvc.Site.Controllers;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    public abstract partial class BPMController : LayoutBaseController<BPMSessionManager, BPMSession>
    {
        /// <summary>
        /// Media type string shared by derived controllers that return JSON content.
        /// </summary>
        protected const string JsonMediaTypeName = "application/json";

        /// <summary>
        /// These fields back the lazy properties below and stay null until first use.
        /// </summary>
        private PackageActions packageActions;
        private BPMSecurityActions bpmSecurityActions;
        private DataSourceActions dataSourceActions;

        /// <summary>
        /// The request's session manager, which the action classes below are given.
        /// </summary>
        protected BPMController()
        {
            SessionManager = SessionManagerHelper.GetSessionManager<BPMSessionManager>();
        }

        /// <summary>
        /// Static, so it can be used without a controller instance.
        /// </summary>
        protected static BackendActions BackendActions => BackendActions.Instance;

        /// <summary>
        /// An instance property, though it still returns the shared singleton.
        /// </summary>
        protected IntegrationActions IntegrationActions => IntegrationActions.Instance;

        protected static BuiltInIntegrationActions BuiltInIntegrationActions => BuiltInIntegrationActions.Instance;

        protected PackageActions PackageActions => packageActions ?? (packageActions = new PackageActions(SessionManager));

        protected BPMSecurityActions BPMSecurityActions => bpmSecurityActions ?? (bpmSecurityActions = new BPMSecurityActions(SessionManager));

        protected DataSourceActions DataSourceActions => dataSourceActions ?? (dataSourceActions = new DataSourceActions(SessionManager));

        /// <summary>
        /// The signed-in user's profile.
        /// </summary>
        protected new Helpers.BPMProfile Profile => new Helpers.BPMProfile(HttpContext.Profile);
    }
}
