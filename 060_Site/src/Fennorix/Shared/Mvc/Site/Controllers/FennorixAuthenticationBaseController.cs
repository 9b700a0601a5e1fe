using Fennorix.BusinessLayer.Models.Security;
using Fennorix.BusinessLayer.Models.Users;
using Fennorix.Mvc.Actions;
using Fennorix.Mvc.Multitenancy;
using Fennorix.Mvc.SessionManagement;
using Qframework.Web.Mvc.SessionManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.Security;

namespace Fennorix.Shared.Mvc.Site.Controllers
{
    /// <summary>
    /// Base for sign-in controllers whose sessions are of type TSession. The actual work is
    /// delegated to SessionManager and SecurityActions, and a derived class must assign
    /// SessionManager before any action runs.
    /// </summary>
    public abstract class FennorixAuthenticationBaseController<TSession> : Qframework.Web.Authentication.Controllers.AuthenticationController
        where TSession : FennorixSessionBase
    {
        #region Actions

        /// <summary>
        /// Created lazily on first use of SecurityActions and then reused for the rest of this
        /// controller instance; SessionManager must already be set at that point, because it is
        /// handed to the constructor.
        /// </summary>
        private SecurityActions securityActions;

        /// <summary>
        /// Gets the <see cref="SecurityActions"/> instance to use in the controller.
        /// </summary>
        protected SecurityActions SecurityActions => securityActions ?? (securityActions = new SecurityActions(SessionManager));

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets a value indicating whether there is an active session.
        /// </summary>
        protected override bool ExistsSession => SessionManager.ExistsSession();

        /// <summary>
        /// Gets a value indicating whether integrated security is enabled.
        /// </summary>
        protected override bool IsIntegratedSecurityEnabled => SessionManager.IsIntegratedSecurityEnabled;

        /// <summary>
        /// Gets a value indicating the URL to redirect after a successful login.
        /// </summary>
        protected override string HomeUrl => "/Home/Index";

        /// <summary>
        /// Gets a value indicating the view of the login.
        /// </summary>
        protected override string LoginViewName => "Login";

        /// <summary>
        /// Gets a value indicating the logged user name of the <see cref="UserDto.LogOnName"/>.
        /// </summary>
        protected override string CurrentUserLogOnName => SessionManager.CurrentUserLogOnName;

        /// <summary>
        /// Gets the session manager to handle the current session.
        /// </summary>
        protected FennorixSessionBaseManager<TSession> SessionManager { get; set; }

        /// <summary>
        /// Clears the current <see cref="SessionBase"/>.
        /// </summary>
        /// <returns>A <see cref="Task"/> result object.</returns>
        protected override async Task ClearCurrentSession()
        {
            // The forms authentication ticket is removed before the session is cleared, so the
            // request no longer carries an authenticated cookie even if clearing the session
            // throws.
            FormsAuthentication.SignOut();
            await SessionManager.ClearSessionAsync();
        }

        /// <summary>
        /// Creates a new security session.
        /// </summary>
        /// <param name="userName">The user name.</param>
        /// <param name="providerKey">The login provider's key.</param>
        /// <param name="tenantId">The tenant's id.</param>
        /// <returns>The new <see cref="SessionManagement.FennorixSessionBase"/>, or null if not session could be obtained.</returns>
        protected override async Task<SessionBase> CreateNewExternalSession(string userName, string providerKey, Guid tenantId)
        {
            // Returns the session manager's result unchanged, including null when no session could
            // be obtained.
            return await SessionManager.CreateNewExternalSession(userName, providerKey, tenantId);
        }

        /// <summary>
        /// Creates a new security session.
        /// </summary>
        /// <param name="providerKey">The login provider's key.</param>
        /// <param name="tenantId">The tenant's id.</param>
        /// <returns>A <see cref="Task"/>, whose result will be the text returned by the session manager for the new session.</returns>
        protected override async Task<string> CreateNewExternalSession(string providerKey, Guid tenantId)
        {
            return await SessionManager.CreateNewExternalSession(providerKey, tenantId);
        }

        /// <summary>
        /// Creates a new security session.
        /// </summary>
        /// <param name="userName">The user name.</param>
        /// <param name="password">The user password.</param>
        /// <returns>The new <see cref="SessionManagement.SessionBase"/>, or null if not session could be obtained.</returns>
        protected override async Task<SessionBase> CreateNewSession(string userName = null, string password = null)
        {
            // Both credentials may be null; they are passed as they are, so an empty sign-in is
            // handled by the session manager.
            return await SessionManager.CreateNewSessionAsync(userName, password);
        }

        /// <summary>
        /// Gets the name of the cookie to use for oAuth authentication.
        /// </summary>
        /// <param name="tenantId">The id of tenant.</param>
        /// <returns>The cookie name to use.</returns>
        protected override async Task<string> GetOAuthAuthenticationCookieName(Guid? tenantId = null)
        {
            // The tenant id is not passed on, so the cookie name comes only from the session
            // manager, whatever tenant is given.
            return await SessionManager.GetOAuthAuthenticationCookieName();
        }

        /// <summary>
        /// Gets a public system parameter boolean value.
        /// </summary>
        /// <param name="systemParameterName">The system parameter name.</param>
        /// <returns>A <see cref="Task"/>, whose result will be the value for the requested parameter for the current tenant.</returns>
        protected override async Task<bool> GetPublicSystemParameterBooleanValue(string systemParameterName)
        {
            // Boolean.Parse accepts only "True" or "False" in any case, with surrounding
            // whitespace allowed; a null value throws ArgumentNullException and any other text
            // throws FormatException, so the stored parameter must hold a parsable value.
            return Boolean.Parse(await SecurityActions.GetPublicSystemParameter(systemParameterName));
        }

        /// <summary>
        /// Gets the list of security providers to use in the site.
        /// </summary>
        /// <param name="tenantId">The tenantId to a use. Default is null.</param>
        /// <returns>A <see cref="SelectList"/>.</returns>
        protected override async Task<SelectList> GetSecurityProviders(Guid? tenantId = null)
        {
            List<SimpleSecurityProviderModel> securityProviders = await SecurityActions.GetEnabledSecurityProviders(tenantId);

            // Falls back to the first enabled provider when none is flagged as default; First()
            // throws InvalidOperationException if the tenant has no enabled providers, so the list
            // must not be empty.
            SimpleSecurityProviderModel defaultSecurityProvider = securityProviders.Where(p => p.IsDefault).FirstOrDefault() ?? securityProviders.First();

            // Each enabled provider becomes one select item whose Value is the NetBIOS name or
            // FQDN and whose Text is the display name, kept in the order returned.
            List<SelectListItem> selectItems = securityProviders.Select(this.GetProviderSelectItem).ToList();

            // The selected value is computed with the same rule as each item's Value, so the
            // default provider matches exactly one entry and is preselected in the rendered list.
            var selectList = new SelectList(selectItems, "Value", "Text", GetSecurityProviderItemValue(defaultSecurityProvider));

            return selectList;
        }

        private string GetSecurityProviderItemValue(SimpleSecurityProviderModel securityProvider)
        {
            // The NetBIOS name wins when present; the FQDN is used only when it is null or empty.
            // For example, a provider with NetBiosName "" and Fqdn "corp.example" yields
            // "corp.example".
            return string.IsNullOrEmpty(securityProvider.NetBiosName) ? securityProvider.Fqdn : securityProvider.NetBiosName;
        }

        /// <summary>
        /// Gets the current selected tenant id.
        /// </summary>
        /// <returns>A <see cref="Guid"/>.</returns>
        protected override async Task<Guid> GetSelectedTenantId()
        {
            // Tenant resolution is left entirely to the session manager; this controller holds no
            // tenant state of its own.
            return await this.SessionManager.ResolveTenantIdAsync();
        }

        /// <summary>
        /// Gets the list of tenants.
        /// </summary>
        /// <returns>A list of tenants.</returns>
        public override async Task<List<SimpleTenantViewModel>> GetTenants()
        {
            return await this.SecurityActions.GetActiveTenants();
        }

        /// <summary>
        /// Gets a value indicating whether tenants are identified based on the base path option.
        /// </summary>
        /// <returns>A <see cref="bool"/>.</returns>
        protected override bool IdentifiesTenantsByBasePathUrl() => this.SecurityActions.IdentifyTenantsByBasePathUrl;

        #region Private Methods 

        private SelectListItem GetProviderSelectItem(SimpleSecurityProviderModel securityProvider)
        {
            var item = new SelectListItem();
            item.Value = this.GetSecurityProviderItemValue(securityProvider);
            item.Text = securityProvider.Name;
            return item;
        }

        #endregion
        #endregion
    }
}
