using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Models.Indicators;
using Fennorix.Mvc.Actions;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.SAM.Mvc.Actions
{
    /// <summary>
    /// The home indicators, read through the session manager's connector.
    /// </summary>
    public class BackendActions : WebActions
    {
        public BackendActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }

        public Task<int> GetEnabledLicenseCount() => SessionManager.Connector.GetAsync<int>("GetEnabledLicenseCount");

        public Task<int> GetEnabledUserCount() => SessionManager.Connector.GetAsync<int>("GetEnabledUserCount");

        /// <summary>
        /// Tool settings are served by SecurityActions, built over the same session manager on each
        /// call.
        /// </summary>
        public Task<List<SecurityRoleModel>> GetToolSettings() => new SecurityActions(SessionManager).GetToolSettings();

        public Task UpdateToolSettings(List<SecurityRoleModel> securityRoles) => new SecurityActions(SessionManager).UpdateToolSettings(securityRoles);

        /// <summary>
        /// Operation names are passed as strings and must match the back end's names exactly.
        /// </summary>
        public Task<LicenseUsageIndicatorModel> GetLicenseUsageIndicators() => SessionManager.Connector.GetAsync<LicenseUsageIndicatorModel>("GetLicenseUsageIndicators");
    }
}
