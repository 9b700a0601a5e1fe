/*
 * Abstract base controller that gives derived controllers a set of action helpers, each created
 * lazily on first access and cached in a private field for the life of the controller instance.
 * The constructor fetches the session manager first, and each getter except BackendActions passes
 * that SessionManager into the helper it builds, so the helpers share the controller's session
 * state. BackendActions is read from a static Instance property instead of being constructed per
 * controller.
 */
namespace Fennorix.GARVAVIK.Mvc.Site.Controllers
{
    using Fennorix.Shared.Mvc.Site.Controllers;

    using Fennorix.GARVAVIK.Mvc.SessionManagement;
    using Qframework.Web.Mvc.SessionManagement;

    using Fennorix.Shared.BusinessLayer.Models.Filtering;
    using Fennorix.Shared.BusinessLayer.Models.Common;
    using Qframework.Web.Mvc.Routing;
    using Fennorix.GARVAVIK.BusinessLayer.Models;
    using Newtonsoft.Json;
    using Qframework.Web.Mvc.Grid;

    using Fennorix.GARVAVIK.Mvc.Actions;
    using Fennorix.Mvc.Actions;
    using Qframework.Web.Mvc;


    /// <summary>
    /// Generic arguments bind the base layout controller to the GARVAVIK session manager and
    /// session types, so SessionManager is typed as GARVAVIKSessionManager for every subclass.
    /// </summary>
    public abstract class GARVAVIKController : LayoutBaseController<GARVAVIKSessionManager, GARVAVIKSession>
    {
        protected GARVAVIKController()
        {
            // This must run before any helper getter is read, because each getter passes the
            // current SessionManager into the new helper; a helper already created keeps whichever
            // manager it received, even if SessionManager is later reassigned.
            SessionManager = SessionManagerHelper.GetSessionManager<GARVAVIKSessionManager>();
        }

        // CALENDARACTIONS
        private Fennorix.GARVAVIK.Mvc.Actions.CalendarActions _calendarActions = null;
        protected Fennorix.GARVAVIK.Mvc.Actions.CalendarActions CalendarActions
        {
            // On the first read _calendarActions is null, so a new CalendarActions is built with
            // SessionManager and stored back into the field; later reads return the stored object.
            // The other getters follow the same pattern.
            get { return _calendarActions = _calendarActions ?? new Fennorix.GARVAVIK.Mvc.Actions.CalendarActions(this.SessionManager); }
        }

        // MEMBERACTIONS
        private Fennorix.GARVAVIK.Mvc.Actions.MemberActions _memberActions = null;
        protected Fennorix.GARVAVIK.Mvc.Actions.MemberActions MemberActions
        {
            get { return _memberActions = _memberActions ?? new Fennorix.GARVAVIK.Mvc.Actions.MemberActions(this.SessionManager); }
        }


        //// OMMSECURITYACTIONS
        private Fennorix.GARVAVIK.Mvc.Actions.GARVAVIKSecurityActions _garvavikSecurityActions = null;
        protected Fennorix.GARVAVIK.Mvc.Actions.GARVAVIKSecurityActions GARVAVIKSecurityActions
        {
            // Kept in its own field, separate from _securityActions, so both helpers can exist
            // side by side on one controller.
            get { return _garvavikSecurityActions = _garvavikSecurityActions ?? new Fennorix.GARVAVIK.Mvc.Actions.GARVAVIKSecurityActions(this.SessionManager); }
        }

        // securityProviderActions
        private Fennorix.GARVAVIK.Mvc.Actions.SecurityProviderActions _securityProviderActions = null;
        protected Fennorix.GARVAVIK.Mvc.Actions.SecurityProviderActions SecurityProviderActions
        {
            get { return _securityProviderActions = _securityProviderActions ?? new Fennorix.GARVAVIK.Mvc.Actions.SecurityProviderActions(this.SessionManager); }
        }

        // NODEACTIONS
        private Fennorix.GARVAVIK.Mvc.Actions.NodeActions _nodeActions = null;
        protected Fennorix.GARVAVIK.Mvc.Actions.NodeActions NodeActions
        {
            get { return _nodeActions = _nodeActions ?? new Fennorix.GARVAVIK.Mvc.Actions.NodeActions(this.SessionManager); }
        }

        //// SECURITYACTIONS
        private Fennorix.Mvc.Actions.SecurityActions _securityActions = null;
        protected Fennorix.Mvc.Actions.SecurityActions SecurityActions
        {
            // This SecurityActions comes from Fennorix.Mvc.Actions, not the GARVAVIK namespace;
            // GARVAVIKSecurityActions is a separate helper.
            get { return _securityActions = _securityActions ?? new Fennorix.Mvc.Actions.SecurityActions(this.SessionManager); }
        }

        private global::Qframework.Web.Mvc.DataSourceActions _dataSourceActions = null;
        protected global::Qframework.Web.Mvc.DataSourceActions DataSourceActions
        {
            // The global:: prefix forces lookup from the root namespace, so Qframework cannot
            // resolve to a like-named namespace nested inside Fennorix.
            get { return _dataSourceActions = _dataSourceActions ?? new global::Qframework.Web.Mvc.DataSourceActions(this.SessionManager); }
        }

        // SECURITYROLEACTIONS
        private Fennorix.GARVAVIK.Mvc.Actions.SecurityRoleActions _securityRoleActions = null;
        protected Fennorix.GARVAVIK.Mvc.Actions.SecurityRoleActions SecurityRoleActions
        {
            get { return _securityRoleActions = _securityRoleActions ?? new Fennorix.GARVAVIK.Mvc.Actions.SecurityRoleActions(this.SessionManager); }
        }

        // SETTINGSACTIONS
        private Fennorix.GARVAVIK.Mvc.Actions.SettingsActions _settingsActions = null;
        protected Fennorix.GARVAVIK.Mvc.Actions.SettingsActions SettingsActions
        {
            get { return _settingsActions = _settingsActions ?? new Fennorix.GARVAVIK.Mvc.Actions.SettingsActions(this.SessionManager); }
        }

        // REFERENCESACTIONS
        private Fennorix.GARVAVIK.Mvc.Actions.ReferencesActions _referenceActions = null;
        protected Fennorix.GARVAVIK.Mvc.Actions.ReferencesActions ReferencesActions
        {
            get { return _referenceActions = _referenceActions ?? new Fennorix.GARVAVIK.Mvc.Actions.ReferencesActions(this.SessionManager); }
        }

        //// BACKENDACTIONS
        private Fennorix.GARVAVIK.Mvc.Actions.BackendActions _backendActions = null;
        protected Fennorix.GARVAVIK.Mvc.Actions.BackendActions BackendActions
        {
            // Unlike the other getters, this never passes SessionManager; it copies the static
            // Instance into the field. If Instance returns null, the field stays null and the next
            // read tries Instance again.
            get { return _backendActions = _backendActions ?? Fennorix.GARVAVIK.Mvc.Actions.BackendActions.Instance; }
        }
    }
}
