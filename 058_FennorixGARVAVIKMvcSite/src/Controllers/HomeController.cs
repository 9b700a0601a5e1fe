/*
 * Serves the home view and several authenticated JSON GET endpoints that report license and user
 * figures. Each endpoint awaits one BackendActions method, wraps the result with SerializeOkJson,
 * and returns it as application/json content. The backend reference is fetched lazily through
 * GetBackendActions and cached per controller instance.
 */
using Fennorix.GARVAVIK.Mvc.Actions;
using Fennorix.GARVAVIK.Mvc.Site.Handlers;
using Fennorix.GARVAVIK.Mvc.Site.Helpers.Handlers;
using Fennorix.GARVAVIK.Mvc.Site.Properties;
using Fennorix.Shared.Mvc.Site.Controllers;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace Fennorix.GARVAVIK.Mvc.Site.Controllers
{
    /// <summary>
    /// Authorize covers every action here; the last three endpoints additionally require the View
    /// tool operation.
    /// </summary>
    [Authorize]
    public class HomeController : FennorixAuthenticationBaseController<SessionManagement.GARVAVIKSession>
    {
        /// <summary>
        /// Stays null until the first GetBackendActions call fills it.
        /// </summary>
        private BackendActions backendActions;

        public HomeController()
        {
            SessionManager = Qframework.Web.Mvc.SessionManagement.SessionManagerHelper.GetSessionManager<SessionManagement.GARVAVIKSessionManager>();
        }

        /// <summary>
        /// The first call stores BackendActions.Instance in the field; later calls on this
        /// controller return the cached reference.
        /// </summary>
        private BackendActions GetBackendActions() => backendActions = backendActions ?? BackendActions.Instance;

        public override ActionResult Index() => View("Index");

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetEnabledLicenseCount()
        {
            var raw = await GetBackendActions().GetEnabledLicenseCount();

            // The raw backend value is passed unchanged as the OK payload, with an empty string as
            // the third argument.
            return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, raw, string.Empty), "application/json");
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetEnabledUserCount()
        {
            var raw = await GetBackendActions().GetEnabledUserCount();

            return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, raw, string.Empty), "application/json");
        }

        [JsonErrorHandler(false)]
        [HttpGet]
        public async Task<ContentResult> GetLicensesAboutToExpire()
        {
            var licensesAboutToExpireResult = await GetBackendActions().GetLicensesAboutToExpire();
            // Stays empty when no license is about to expire, so the client receives an empty
            // string rather than a heading with no entries.
            string raw = String.Empty;

            if (licensesAboutToExpireResult.Count > 0)
            {
                // Pairs are ordered by date ascending and each is rendered as "LicenseFile: key -
                // DueDate: shortdate", then joined with " | "; for keys a (earlier date) and b,
                // the result is the a entry, " | ", then the b entry.
                var unionString = String.Join(" | ", licensesAboutToExpireResult.OrderBy(kvp => kvp.Value).Select(kvp => String.Format(Resources.LicenseFile + ": {0} - " + Resources.DueDate + ": {1}", kvp.Key, kvp.Value.ToShortDateString())));
                raw = Resources.LicensesAboutToExpire + ": " + unionString;
            }

            return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, raw, string.Empty), "application/json");
        }

        [JsonErrorHandler(false)]
        [ToolOperationAuthorize(Fennorix.Common.ToolOperation.View)]
        [HttpGet]
        public async Task<ContentResult> GetLicenseUsageIndicators()
        {
            // Same envelope as the count endpoints, but reachable only by users holding the View
            // tool operation.
            var raw = await GetBackendActions().GetLicenseUsageIndicators();

            return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, raw, string.Empty), "application/json");
        }

        [JsonErrorHandler(false)]
        [ToolOperationAuthorize(Fennorix.Common.ToolOperation.View)]
        [HttpGet]
        public async Task<ContentResult> GetRecentSessionsIndicator()
        {
            var raw = await GetBackendActions().GetRecentSessionsIndicator();

            return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, raw, string.Empty), "application/json");
        }

        [JsonErrorHandler(false)]
        [ToolOperationAuthorize(Fennorix.Common.ToolOperation.View)]
        [HttpGet]
        public async Task<ContentResult> GetEnabledUsersHistoryIndicator()
        {
            var raw = await GetBackendActions().GetEnabledUsersHistoryIndicator();

            return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, raw, string.Empty), "application/json");
        }
    }
}
