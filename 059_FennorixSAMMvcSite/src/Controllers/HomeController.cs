namespace Fennorix.SAM.Mvc.Site.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Security.Principal;
    using System.Threading.Tasks;
    using System.Web;
    using System.Web.Mvc;
    using Fennorix.BusinessLayer.Models.Authentication;
    using Fennorix.BusinessLayer.Models.Indicators;
    using Fennorix.Common;
    using Fennorix.EntityModel.Common;
    using Fennorix.Mvc;
    using Fennorix.Mvc.Multitenancy;
    using Fennorix.SAM.Mvc.Actions;
    using Fennorix.SAM.Mvc.MappingProfiles;
    using Fennorix.SAM.Mvc.ModelFactories;
    using Fennorix.SAM.Mvc.ReportContexts;
    using Fennorix.SAM.Mvc.SessionManagement;
    using Fennorix.SAM.Mvc.Site.Helpers.Handlers;
    using Fennorix.SAM.Mvc.SystemCallers;
    using Fennorix.SAM.Mvc.ViewModels.Common;
    using Fennorix.SAM.Mvc.ViewModels.PasswordChange;
    using Fennorix.SAM.Mvc.ViewModels.ReactivateUser;
    using Fennorix.SAM.Mvc.ViewModels.TenantSelection;
    using Fennorix.SAM.Mvc.ViewModels.UserDelete;
    using Fennorix.SAM.Mvc.Site.Views.Controls.ViewModels.ResumeLayout;
    using Fennorix.Shared.Mvc.Site.Controllers;
    using Fennorix.Shared.Mvc.Site.Helpers.Handlers;
    using Qframework.BusinessLayer.Security.Resources;
    using Qframework.Web.Mvc;
    using Qframework.Web.Mvc.Handlers;
    using Qframework.Web.Shared.Resources;
    
    /// <summary>
    /// Serves as the main entry point controller for the SAM application.
    /// </summary>
    /// <seealso cref="FennorixAuthenticationBaseController{TSessionManager}" />
    [Authorize]
    public class HomeController : FennorixAuthenticationBaseController<SAMSession>
    {
        #region Fields

        /// <summary>
        /// Instance of <see cref="BackendActions"/>.
        /// </summary>
        private BackendActions backendActions = null;

        /// <summary>
        /// Instance of <see cref="SystemParametersActions"/>.
        /// </summary>
        private SystemParametersActions systemParameterActions = null;

        #endregion

        public HomeController()
        {
            SessionManager = Qframework.Web.Mvc.SessionManagement.SessionManagerHelper.GetSessionManager<SAMSessionManager>();
        }

        #region Properties

        /// <summary>
        /// Gets the web BackendActions and call the appropriate methods, which use BackendManager to access to business layer.
        /// </summary>
        protected BackendActions BackendActions
        {
            get
            {
                BackendActions result;

                // Created on first access and cached for the lifetime of this controller instance.
                // If the session manager is not a SAMSessionManager, the "as" cast passes null to
                // the constructor instead of throwing here.
                result = this.backendActions ?? new BackendActions(this.SessionManager as SAMSessionManager);

                // Storing the instance makes every later access in this controller reuse the same
                // BackendActions rather than building a new one.
                this.backendActions = result;

                return result;
            }
        }

        /// <summary>
        /// Gets the web SystemParametersActions and call the appropriate methods, which use SystemParametersManager to access to business layer.
        /// </summary>
        protected SystemParametersActions SystemParametersActions
        {
            get
            {
                SystemParametersActions result;

                // Built lazily in the same way as BackendActions. A session manager of another
                // type also becomes null here rather than failing at this point.
                result = this.systemParameterActions ?? new SystemParametersActions(this.SessionManager as SAMSessionManager);

                // Cached so that repeated accesses share one SystemParametersActions.
                this.systemParameterActions = result;

                return result;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the list of tenants.
        /// </summary>
        /// <returns>The list of tenants.</returns>
        [HttpGet]
        [JsonErrorHandler]
        [ToolOperationAuthorize(ToolOperation.None)]
        [OutputCache(Location = System.Web.UI.OutputCacheLocation.None, NoStore = true)]
        public override async Task<List<SimpleTenantViewModel>> GetTenants()
        {
            // Apparently this cannot be Json Serialized in a Controller: "A circular reference was detected while serializing an object of type 'System.Reflection.RuntimeConstructorInfo'

            List<SimpleTenantViewModel> result = await this.SecurityActions.GetActiveTenants();

            return result;
        }

        /// <summary>
        /// Displays the home page.
        /// </summary>
        public override ActionResult Index()
        {
            // The view is named explicitly, so it does not depend on the action name that routed
            // the request here.
            return View("index");
        }

        /// <summary>
        /// Gets the number of enabled licenses used.
        /// </summary>
        /// <returns>The number of enabled licenses used.</returns>
        /// <remarks>
        /// This gets a metric on how many licenses are activated.
        /// </remarks>
        [HttpGet]
        [JsonErrorHandler]
        [ToolOperationAuthorize(ToolOperation.None)]
        public async Task<ContentResult> GetEnabledLicenseCount()
        {
            ContentResult result;

            int enabledLicenseCount;

            // The count is awaited in full before serialization, so the response always holds a
            // finished figure.
            enabledLicenseCount = await this.BackendActions.GetEnabledLicenseCount();

            // These simple values don't need to be wrapped in an Item object, or we end up with json like this: {"Item":5}
            result = this.Content(ControllersHelper.SerializeOkJson(this, enabledLicenseCount), MediaTypeNames.Application.Json);

            return result;
        }

        /// <summary>
        /// Gets the number of enabled users in all tenants.
        /// </summary>
        /// <returns>The number of enabled users.</returns>
        [HttpGet]
        [ToolOperationAuthorize(ToolOperation.None)]
        [JsonErrorHandler]
        public async Task<ContentResult> GetEnabledUserCount()
        {
            ContentResult result;

            int enabledUserCount;

            // This counts enabled users across all tenants, not only the current one.
            enabledUserCount = await this.BackendActions.GetEnabledUserCount();

            // These simple values don't need to be wrapped in an Item object, or we end up with json like this: {"Item":5}
            result = this.Content(ControllersHelper.SerializeOkJson(this, enabledUserCount), MediaTypeNames.Application.Json);

            return result;
        }

        /// <summary>
        /// Gets the indicators on how many licenses are being used compared to how many are enabled, users, and tenants.
        /// </summary>
        /// <returns>The indicators for license, user and tenant counts.</returns>
        [HttpGet]
        [ToolOperationAuthorize(ToolOperation.None)]
        [JsonErrorHandler]
        public async Task<ContentResult> GetLicenseUsageIndicators()
        {
            ContentResult result;

            LicenseUsageIndicatorModel licenseUsage;

            licenseUsage = await this.BackendActions.GetLicenseUsageIndicators();

            // Unlike the two counts, this model is serialized as an object with its own fields.
            // The JSON media type is set so clients parse the body as JSON rather than plain text.
            result = this.Content(ControllersHelper.SerializeOkJson(this, licenseUsage), MediaTypeNames.Application.Json);

            return result;
        }

        #endregion
    }
}
