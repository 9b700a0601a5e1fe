using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.GARVAVIK.Mvc.Models.References;
using Fennorix.GARVAVIK.Mvc.SessionManagement;
using Qframework.Client;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.GARVAVIK.Mvc.Actions
{
    /// <summary>
    /// The site's indicator and configuration reads. One instance serves every request: each call
    /// takes the connector of the site's session manager, which reads the caller's session from
    /// the request. The indicators pass through as the API's JSON.
    /// </summary>
    public class BackendActions
    {
        public static BackendActions Instance { get; } = new BackendActions();

        private static Connector Connector => SessionManagerHelper.GetSessionManager<GARVAVIKSessionManager>().Connector;

        public Task<int> GetEnabledLicenseCount() => Connector.GetAsync<int>("GetEnabledLicenseCount");

        public Task<int> GetEnabledUserCount() => Connector.GetAsync<int>("GetEnabledUserCount");

        public Task<Dictionary<string, DateTime>> GetLicensesAboutToExpire() => Connector.GetAsync<Dictionary<string, DateTime>>("GetLicensesAboutToExpire");

        public Task<object> GetLicenseUsageIndicators() => Connector.GetAsync<object>("GetLicenseUsageIndicators");

        public Task<object> GetRecentSessionsIndicator() => Connector.GetAsync<object>("GetRecentSessionsIndicator");

        public Task<object> GetEnabledUsersHistoryIndicator() => Connector.GetAsync<object>("GetEnabledUsersHistoryIndicator");

        public Task<List<NotificationSenderModel>> GetNotificationSenders() => Connector.GetAsync<List<NotificationSenderModel>>("GetNotificationSenders");

        /// <summary>
        /// The operations the role holds on nodes, packages and tools.
        /// </summary>
        public async Task<List<PermissionReference>> GetPermissionsByRole(Guid roleId)
        {
            var nodes = Connector.GetAsync<List<PermissionReference>>("GetNodeOperationPermissionsWithRole", new { roleId });
            var packages = Connector.GetAsync<List<PermissionReference>>("GetPackageOperationPermissionsWithRole", new { roleId });
            var tools = Connector.GetAsync<List<PermissionReference>>("GetToolOperationPermissionsWithRole", new { roleId });
            return (await nodes).Concat(await packages).Concat(await tools).ToList();
        }

        public Task<ExtendedPropertiesModel> GetCustomPropertiesConfiguration() => Connector.GetAsync<ExtendedPropertiesModel>("GetCustomPropertiesConfiguration");
    }
}
