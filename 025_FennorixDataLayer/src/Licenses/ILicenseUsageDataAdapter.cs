/*
 * Declares storage access for license usage: execution points per step, daily history updates and
 * cleanup, and aggregated reports of points, responded tasks, started flows and storage. The
 * reporting members take a time zone as a string, so callers pass it on as text.
 */
using Fennorix.Common;
using Fennorix.BusinessLayer.License;
using Qframework.Common.DataLayer;
using System;
using System.Collections.Generic;

namespace Fennorix.DataLayer.Licenses
{
    public interface ILicenseUsageDataAdapter
    {
        /// <summary>
        /// flowStepId and templateStepId are nullable, so points can be recorded without a specific
        /// step; flowId, versionId and templateId are required.
        /// </summary>
        void AddStepExecutionPoints(Guid flowId, Guid? flowStepId, Decimal executionPoints,
            Guid? templateStepId, Guid versionId, Guid templateId, DataAccessContext context);
        /// <summary>
        /// update days history for this tenant
        /// </summary>
        void UpdateHistory(Guid tenantId, DateTime licenseMonthlyEndDate, DataAccessContext context);
        /// <summary>
        /// The aggregation value and time zone string together set how totals are grouped and in
        /// which zone days fall.
        /// </summary>
        List<PointsUsage> GetTotalPointsUsage(PointUsageAggregation aggregation, string timeZone, DataAccessContext context);
        List<RespondedTaskCountHistory> GetRespondedTasksHistory(string timeZone, DataAccessContext context);
        List<StartedFlowCountHistory> GetStartedFlowsHistory(string timeZone, DataAccessContext context);
        List<LicenseUsageHistorySumUp> GetLicenseUsageHistorySumUp(string timeZone, DataAccessContext context);
        List<TemplatePointsUsage> GetTemplatePointsUsage(PointUsageAggregation aggregation, string timeZone, DataAccessContext context);
        /// <summary>
        /// Gets the total points usage of the tenant.
        /// </summary>
        decimal GetTenantTotalPointsUsage(Guid tenantId, DataAccessContext context);
        /// <summary>
        /// Returns a decimal for one tenant, as GetTenantTotalPointsUsage does.
        /// </summary>
        decimal GetDBStorageForTenant(Guid tenantId, DataAccessContext context);
        void UpdateHistoryForActiveTenants(DataAccessContext context);
        /// <summary>
        /// monthCount is a plain int; the signature sets no range on it.
        /// </summary>
        void ClearOldHistory(int monthCount, DataAccessContext context);
        /// <summary>
        /// Records a list of guest usage entries against one flow and a required, non-nullable step
        /// id.
        /// </summary>
        void AddGuestLicenseUsageHistory(List<GuestLicenseUsage> licenseUsage, Guid flowId,
            Guid flowStepId, DataAccessContext context);
    }
}
