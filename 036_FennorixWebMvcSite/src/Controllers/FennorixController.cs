/*
 * Base for the site's controllers that need a session: the constructor fetches the
 * FennorixSessionManager, and each protected property creates its action object from that manager
 * on first read and then returns the same instance for the rest of the controller's life.
 * Properties never read during a request never create anything, so a controller pays only for the
 * action groups it uses. Derived controllers reach session-bound operations through these
 * properties rather than constructing action objects themselves.
 */
using Fennorix.Mvc.Actions;
using Fennorix.Shared.Mvc.Site.Controllers;
using Fennorix.Web.Mvc.SessionManagement;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.SessionManagement;
using Fennorix.Web.Mvc.Site.Properties;
using Fennorix.Web.Mvc.Site.ViewModels;
using System.Web.Mvc;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    public abstract partial class FennorixController : LayoutBaseController<FennorixSessionManager, FennorixSession>
    {
        /// <summary>
        /// Backing fields for the lazy properties below; each stays null until its property is
        /// first read.
        /// </summary>
        private FlowActions _flowActions;
        private ChartActions _chartActions;
        private PackageActions _packageActions;
        private DashboardActions _dashboardActions;
        private KpiActions _kpiActions;
        private ViewActions _viewActions;
        private OrganizationActions _organizationActions;
        private DataSourceActions _dataSourceActions;
        private SecurityActions _securityActions;
        private LinkActions _linkActions;
        private NavigationActions _navigationActions;
        private NotificationActions _notificationActions;

        /// <summary>
        /// The ?? assignment builds the object once and stores it, so later reads reuse it; every
        /// action object shares the one SessionManager captured at its creation.
        /// </summary>
        protected FlowActions FlowActions =>
            _flowActions ?? (_flowActions = new FlowActions(SessionManager));

        protected ChartActions ChartActions =>
            _chartActions ?? (_chartActions = new ChartActions(SessionManager));

        protected PackageActions PackageActions =>
            _packageActions ?? (_packageActions = new PackageActions(SessionManager));

        protected DashboardActions DashboardActions =>
            _dashboardActions ?? (_dashboardActions = new DashboardActions(SessionManager));

        protected KpiActions KpiActions =>
            _kpiActions ?? (_kpiActions = new KpiActions(SessionManager));

        protected ViewActions ViewActions =>
            _viewActions ?? (_viewActions = new ViewActions(SessionManager));

        protected OrganizationActions OrganizationActions =>
            _organizationActions ?? (_organizationActions = new OrganizationActions(SessionManager));

        protected DataSourceActions DataSourceActions =>
            _dataSourceActions ?? (_dataSourceActions = new DataSourceActions(SessionManager));

        protected SecurityActions SecurityActions =>
            _securityActions ?? (_securityActions = new SecurityActions(SessionManager));

        protected LinkActions LinkActions =>
            _linkActions ?? (_linkActions = new LinkActions(SessionManager));

        protected NavigationActions NavigationActions =>
            _navigationActions ?? (_navigationActions = new NavigationActions(SessionManager));

        protected NotificationActions NotificationActions =>
            _notificationActions ?? (_notificationActions = new NotificationActions(SessionManager));

        /// <summary>
        /// SessionManager is assigned here, before any action property can be read, so the lazily
        /// built objects never receive an unset manager unless SessionManagerHelper itself returns
        /// none.
        /// </summary>
        protected FennorixController()
            : base()
        {
            SessionManager = SessionManagerHelper.GetSessionManager<FennorixSessionManager>();
        }
    }
}
