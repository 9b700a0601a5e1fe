/*
 * Gives derived controllers a SAM session manager and a set of action helpers built on it. The
 * constructor fetches the manager from SessionManagerHelper. Each helper property creates its
 * object on first read, passes the current SessionManager to it, and caches it in its own private
 * field, so one controller instance reuses one object per helper type.
 */
using Fennorix.SAM.Mvc.Actions;

namespace Fennorix.SAM.Mvc.Site.Controllers
{
    public abstract class SAMController : Shared.Mvc.Site.Controllers.LayoutBaseController<Mvc.SessionManagement.SAMSessionManager, Mvc.SessionManagement.SAMSession>
    {
        protected SAMController()
        {
            // Assigned here so that helper properties read later by derived controllers pass this
            // manager to the objects they construct.
            SessionManager = Qframework.Web.Mvc.SessionManagement.SessionManagerHelper.GetSessionManager<Mvc.SessionManagement.SAMSessionManager>();
        }

        /// <summary>
        /// Media type string for derived controllers to use when they write JSON responses.
        /// </summary>
        protected const string JsonContentType = "application/json";

        private BackendActions _backendActions;

        /// <summary>
        /// When the field is already set, ?? returns the cached object; on the first read the field
        /// is null, so the assignment expression both stores and returns the new object.
        /// </summary>
        protected BackendActions BackendActions => _backendActions ?? (_backendActions = new BackendActions(SessionManager));

        private ExtendedPropertiesActions _extendedPropertiesActions;

        protected ExtendedPropertiesActions ExtendedPropertiesActions => _extendedPropertiesActions ?? (_extendedPropertiesActions = new ExtendedPropertiesActions(SessionManager));

        private LicenseActions _licenseActions;

        protected LicenseActions LicenseActions => _licenseActions ?? (_licenseActions = new LicenseActions(SessionManager));

        private ServicesStatusActions _servicesStatusActions;

        protected ServicesStatusActions ServicesStatusActions => _servicesStatusActions ?? (_servicesStatusActions = new ServicesStatusActions(SessionManager));

        private SystemParametersActions _systemParametersActions;

        protected SystemParametersActions SystemParametersActions => _systemParametersActions ?? (_systemParametersActions = new SystemParametersActions(SessionManager));

        private MultitenancyActions _multitenancyActions;

        protected MultitenancyActions MultitenancyActions => _multitenancyActions ?? (_multitenancyActions = new MultitenancyActions(SessionManager));

        private global::Fennorix.Mvc.Actions.SecurityActions _securityActions;

        /// <summary>
        /// global:: anchors the name at the root Fennorix.Mvc.Actions namespace, apart from the
        /// imported Fennorix.SAM.Mvc.Actions one.
        /// </summary>
        protected global::Fennorix.Mvc.Actions.SecurityActions SecurityActions => _securityActions ?? (_securityActions = new global::Fennorix.Mvc.Actions.SecurityActions(SessionManager));

        private NotificationSendersActions _notificationSenderActions;

        /// <summary>
        /// Follows the same create-once pattern as the other helpers, caching its object in its own
        /// field.
        /// </summary>
        protected NotificationSendersActions NotificationSenderActions => _notificationSenderActions ?? (_notificationSenderActions = new NotificationSendersActions(SessionManager));
    }
}
