using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Fennorix.Mvc.Multitenancy;
using Qframework.Common.Exceptions;
using Qframework.Web.Authentication.Models;
using Qframework.Web.Mvc.SessionManagement;

namespace Qframework.Web.Authentication.Controllers
{
    /// <summary>
    /// Signs users in and out of a site. A user signs in with a name and password (NetBIOS-name
    /// prefixed when a provider is chosen), with the Windows identity when integrated security is
    /// on, or through an external (OAuth) provider; the back-end session is opened by the derived
    /// controller and the user then carries a forms authentication ticket.
    /// </summary>
    public abstract class AuthenticationController : Controller
    {
        protected abstract bool ExistsSession { get; }

        protected abstract bool IsIntegratedSecurityEnabled { get; }

        /// <summary>
        /// Where a signed-in user goes when no local return address is given.
        /// </summary>
        protected abstract string HomeUrl { get; }

        protected abstract string LoginViewName { get; }

        protected abstract string CurrentUserLogOnName { get; }

        protected abstract Task ClearCurrentSession();

        protected abstract Task<SessionBase> CreateNewExternalSession(string userName, string providerKey, Guid tenantId);

        protected abstract Task<string> CreateNewExternalSession(string providerKey, Guid tenantId);

        protected abstract Task<SessionBase> CreateNewSession(string userName = null, string password = null);

        protected abstract Task<string> GetOAuthAuthenticationCookieName(Guid? tenantId = null);

        protected abstract Task<bool> GetPublicSystemParameterBooleanValue(string systemParameterName);

        protected abstract Task<SelectList> GetSecurityProviders(Guid? tenantId = null);

        protected abstract Task<Guid> GetSelectedTenantId();

        public abstract Task<List<SimpleTenantViewModel>> GetTenants();

        protected abstract bool IdentifiesTenantsByBasePathUrl();

        public virtual ActionResult Index()
        {
            return View();
        }

        [HttpGet]
        [AllowAnonymous]
        public virtual async Task<ActionResult> Login(string returnUrl = null)
        {
            if (Request.IsAuthenticated && ExistsSession)
            {
                return RedirectToLocal(returnUrl);
            }

            return View(LoginViewName, await CreateLoginModel(new LoginViewModel { ReturnUrl = returnUrl }));
        }

        [HttpPost]
        [AllowAnonymous]
        public virtual async Task<ActionResult> Login(LoginViewModel model)
        {
            var userName = model.UserName;
            if (!string.IsNullOrEmpty(model.Provider) && !string.IsNullOrEmpty(userName) && !userName.Contains("\\") && !userName.Contains("@"))
            {
                userName = model.Provider + "\\" + userName;
            }

            return await SignIn(() => CreateNewSession(userName, model.Password), model);
        }

        /// <summary>
        /// Signs the Windows identity of the request in, when integrated security is on.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public virtual async Task<ActionResult> IntegratedLogin(string returnUrl = null)
        {
            if (!IsIntegratedSecurityEnabled)
            {
                return HttpNotFound();
            }

            return await SignIn(() => CreateNewSession(), new LoginViewModel { ReturnUrl = returnUrl });
        }

        /// <summary>
        /// Signs in the user an external provider authenticated (named in the OAuth cookie).
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public virtual async Task<ActionResult> ExternalLogin(string providerKey, string returnUrl = null)
        {
            var tenantId = await GetSelectedTenantId();
            var userName = await CreateNewExternalSession(providerKey, tenantId);
            var cookieName = await GetOAuthAuthenticationCookieName(tenantId);
            Response.Cookies.Add(new HttpCookie(cookieName, string.Empty) { Expires = DateTime.UtcNow.AddDays(-1) });
            if (string.IsNullOrEmpty(userName))
            {
                return RedirectToAction("Login", new { returnUrl });
            }

            FormsAuthentication.SetAuthCookie(userName, false);
            return RedirectToLocal(returnUrl);
        }

        public virtual async Task<ActionResult> LogOut()
        {
            await ClearCurrentSession();
            return RedirectToAction("Login");
        }

        protected virtual async Task<LoginViewModel> CreateLoginModel(LoginViewModel model)
        {
            var tenantId = model.TenantId ?? await GetSelectedTenantId();
            model.TenantId = tenantId;
            model.SecurityProviders = await GetSecurityProviders(tenantId);
            model.Tenants = IdentifiesTenantsByBasePathUrl() ? new List<SimpleTenantViewModel>() : await GetTenants();
            model.IsIntegratedSecurityEnabled = IsIntegratedSecurityEnabled;
            model.IntegratedUserName = IsIntegratedSecurityEnabled ? Request.LogonUserIdentity?.Name : null;
            model.Password = null;
            return model;
        }

        protected ActionResult RedirectToLocal(string returnUrl)
        {
            return !string.IsNullOrEmpty(returnUrl) && Url.IsLocalUrl(returnUrl) ? Redirect(returnUrl) : Redirect(HomeUrl);
        }

        /// <summary>
        /// Opens the session; on success the user gets the ticket and goes on, else the sign-in
        /// page shows why.
        /// </summary>
        private async Task<ActionResult> SignIn(Func<Task<SessionBase>> createSession, LoginViewModel model)
        {
            try
            {
                var session = await createSession();
                if (session != null)
                {
                    FormsAuthentication.SetAuthCookie(session.UserName, false);
                    return RedirectToLocal(model.ReturnUrl);
                }

                model.ErrorMessage = Qframework.Web.Mvc.Properties.Resources.Unauthorized;
            }
            catch (FunctionalException ex)
            {
                model.ErrorMessage = ex.Message;
            }
            catch (NotAuthorizedException ex)
            {
                model.ErrorMessage = string.IsNullOrEmpty(ex.Message) ? Qframework.Web.Mvc.Properties.Resources.Unauthorized : ex.Message;
            }

            ModelState.AddModelError(string.Empty, model.ErrorMessage);
            return View(LoginViewName, await CreateLoginModel(model));
        }
    }
}
