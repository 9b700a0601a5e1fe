using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Models.License;
using Fennorix.Common;
using Fennorix.Mvc.Actions;
using Newtonsoft.Json.Linq;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.SAM.Mvc.Actions
{
    /// <summary>
    /// Calls the Backend API's statistics operations by name through the session manager's connector
    /// (the points, tasks and flows histories come back as the back end writes them).
    /// </summary>
    public class StatisticsActions : WebActions
    {
        public StatisticsActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }

        /// <summary>
        /// Each statistic comes in two forms: one filtered by filterByTenantId, and one over all
        /// tenants with no tenant argument. Point results stay as JToken, not a typed model, so
        /// callers read the back end's shape as it is.
        /// </summary>
        public Task<JToken> GetTotalPointsUsageByTenant(Guid filterByTenantId, PointUsageAggregation aggregation, bool isCummulative) =>
            SessionManager.Connector.GetAsync<JToken>("GetTotalPointsUsageByTenant", new { filterByTenantId, aggregation, isCummulative });

        public Task<JToken> GetTotalPointsUsage(PointUsageAggregation aggregation, bool isCummulative) =>
            SessionManager.Connector.GetAsync<JToken>("GetTotalPointsUsage", new { aggregation, isCummulative });

        public Task<JToken> GetTemplatePointsUsageByTenant(Guid filterByTenantId, PointUsageAggregation aggregation, bool isCummulative) =>
            SessionManager.Connector.GetAsync<JToken>("GetTemplatePointsUsageByTenant", new { filterByTenantId, aggregation, isCummulative });

        public Task<JToken> GetTemplatePointsUsage(PointUsageAggregation aggregation, bool isCummulative) =>
            SessionManager.Connector.GetAsync<JToken>("GetTemplatePointsUsage", new { aggregation, isCummulative });

        /// <summary>
        /// Histories take no aggregation or cumulative flag, only the tenant filter in the ByTenant
        /// form.
        /// </summary>
        public Task<JToken> GetRespondedTasksHistoryByTenant(Guid filterByTenantId) => SessionManager.Connector.GetAsync<JToken>("GetRespondedTasksHistoryByTenant", new { filterByTenantId });

        public Task<JToken> GetRespondedTasksHistory() => SessionManager.Connector.GetAsync<JToken>("GetRespondedTasksHistory");

        public Task<JToken> GetStartedFlowsHistoryByTenant(Guid filterByTenantId) => SessionManager.Connector.GetAsync<JToken>("GetStartedFlowsHistoryByTenant", new { filterByTenantId });

        public Task<JToken> GetStartedFlowsHistory() => SessionManager.Connector.GetAsync<JToken>("GetStartedFlowsHistory");

        /// <summary>
        /// License usage sums are the one typed result here.
        /// </summary>
        public Task<List<LicenseUsageHistorySumUpModel>> GetLicenseUsageHistorySumUpByTenant(Guid filterByTenantId) =>
            SessionManager.Connector.GetAsync<List<LicenseUsageHistorySumUpModel>>("GetLicenseUsageHistorySumUpByTenant", new { filterByTenantId });

        public Task<List<LicenseUsageHistorySumUpModel>> GetLicenseUsageHistorySumUp() => SessionManager.Connector.GetAsync<List<LicenseUsageHistorySumUpModel>>("GetLicenseUsageHistorySumUp");
    }
}
