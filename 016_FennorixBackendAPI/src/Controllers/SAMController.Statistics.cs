using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Statistics;
using Fennorix.BusinessLayer.License;
using Fennorix.BusinessLayer.Models.License;
using Fennorix.Common;
using System;
using System.Collections.Generic;
using System.Web.Http;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The system admin site's statistics (its Statistics page): the execution points the steps of a
    /// tenant's flows used, in total and by template version, its started flows and responded tasks of
    /// each month, and its enabled users of each day; of the session's tenant, or of the one the
    /// ByTenant operations name (018 LicenseUsageAction).
    /// </summary>
    public partial class SAMController
    {
        /// <summary>
        /// Each operation without a tenant passes null to LicenseUsageAction, and its ByTenant twin
        /// passes the named tenant instead. Every statistics read needs the Monitoring operation.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Monitoring)]
        public List<PointsUsage> GetTotalPointsUsage(PointUsageAggregation aggregation, bool isCummulative)
        {
            // Aggregation and isCummulative go through unchanged, so the same pair yields the same
            // series shape for both tenant forms.
            return new LicenseUsageAction(this.ActionId).GetTotalPointsUsage(null, aggregation, isCummulative);
        }

        /// <summary>
        /// filterByTenantId is bound from the query string, and the value of the session's tenant
        /// plays no part here.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Monitoring)]
        public List<PointsUsage> GetTotalPointsUsageByTenant(Guid filterByTenantId, PointUsageAggregation aggregation, bool isCummulative)
        {
            return new LicenseUsageAction(this.ActionId).GetTotalPointsUsage(filterByTenantId, aggregation, isCummulative);
        }

        [HttpGet]
        [Session(ToolOperation.Monitoring)]
        public List<TemplatePointsUsage> GetTemplatePointsUsage(PointUsageAggregation aggregation, bool isCummulative)
        {
            return new LicenseUsageAction(this.ActionId).GetTemplatePointsUsage(null, aggregation, isCummulative);
        }

        [HttpGet]
        [Session(ToolOperation.Monitoring)]
        public List<TemplatePointsUsage> GetTemplatePointsUsageByTenant(Guid filterByTenantId, PointUsageAggregation aggregation, bool isCummulative)
        {
            return new LicenseUsageAction(this.ActionId).GetTemplatePointsUsage(filterByTenantId, aggregation, isCummulative);
        }

        /// <summary>
        /// The history reads take no aggregation and no cumulative flag, only the optional tenant.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Monitoring)]
        public List<RespondedTaskCountHistory> GetRespondedTasksHistory()
        {
            return new LicenseUsageAction(this.ActionId).GetRespondedTasksHistory(null);
        }

        [HttpGet]
        [Session(ToolOperation.Monitoring)]
        public List<RespondedTaskCountHistory> GetRespondedTasksHistoryByTenant(Guid filterByTenantId)
        {
            return new LicenseUsageAction(this.ActionId).GetRespondedTasksHistory(filterByTenantId);
        }

        [HttpGet]
        [Session(ToolOperation.Monitoring)]
        public List<StartedFlowCountHistory> GetStartedFlowsHistory()
        {
            return new LicenseUsageAction(this.ActionId).GetStartedFlowsHistory(null);
        }

        [HttpGet]
        [Session(ToolOperation.Monitoring)]
        public List<StartedFlowCountHistory> GetStartedFlowsHistoryByTenant(Guid filterByTenantId)
        {
            return new LicenseUsageAction(this.ActionId).GetStartedFlowsHistory(filterByTenantId);
        }

        /// <summary>
        /// The sum-up has only this ByTenant form, so a tenant must always be named.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Monitoring)]
        public List<LicenseUsageHistorySumUpModel> GetLicenseUsageHistorySumUpByTenant(Guid filterByTenantId)
        {
            return new LicenseUsageAction(this.ActionId).GetLicenseUsageHistorySumUp(filterByTenantId);
        }
    }
}
