using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.License;
using Fennorix.BusinessLayer.Models.License;
using Fennorix.Common;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Fennorix.BackEnd.BusinessActions.Security;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Statistics
{
    /// <summary>
    /// The system administrator's statistics of a tenant (the session's, or the one asked for): the
    /// execution points its flows' steps used, in total and by template (each period's sum, or the sum up to
    /// it), its started flows and responded tasks of each month, and its enabled users of each day.
    /// </summary>
    public class LicenseUsageAction : BaseActionWithSession
    {
        public LicenseUsageAction(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        public List<PointsUsage> GetTotalPointsUsage(Guid? tenantId, PointUsageAggregation aggregation, bool isCummulative)
        {
            using (var context = new DataAccessContext())
            {
                List<PointsUsage> usage = Adapter(tenantId).GetTotalPointsUsage(aggregation, null, context).OrderBy(u => u.DateTime).ToList();
                return isCummulative ? Cumulate(usage).ToList() : usage;
            }
        }

        public List<TemplatePointsUsage> GetTemplatePointsUsage(Guid? tenantId, PointUsageAggregation aggregation, bool isCummulative)
        {
            using (var context = new DataAccessContext())
            {
                List<TemplatePointsUsage> usage = Adapter(tenantId).GetTemplatePointsUsage(aggregation, null, context).OrderBy(u => u.DateTime).ToList();
                return isCummulative ? usage.GroupBy(u => u.VersionId).SelectMany(version => Cumulate(version)).OrderBy(u => u.DateTime).ToList() : usage;
            }
        }

        public List<RespondedTaskCountHistory> GetRespondedTasksHistory(Guid? tenantId)
        {
            using (var context = new DataAccessContext())
            {
                return Adapter(tenantId).GetRespondedTasksHistory(null, context);
            }
        }

        public List<StartedFlowCountHistory> GetStartedFlowsHistory(Guid? tenantId)
        {
            using (var context = new DataAccessContext())
            {
                return Adapter(tenantId).GetStartedFlowsHistory(null, context);
            }
        }

        /// <summary>
        /// The tenant's enabled users of each day of the last twelve months; today's count is taken first.
        /// </summary>
        public List<LicenseUsageHistorySumUpModel> GetLicenseUsageHistorySumUp(Guid tenantId)
        {
            using (var context = new DataAccessContext())
            {
                var history = DataAdapterFactory.Instance.GetLicenseUsageHistorySumUpDataAdapter(tenantId);
                history.UpdateSumUp(DataAdapterFactory.Instance.GetUserDataAdapter(tenantId).GetEnabledUserCount(context), context);
                return history.GetLicenseUsageSumUp(12, context).Select(day => new LicenseUsageHistorySumUpModel { Date = day.Date, EnabledUsers = day.EnabledUsers }).ToList();
            }
        }

        private Fennorix.DataLayer.Licenses.ILicenseUsageDataAdapter Adapter(Guid? tenantId)
        {
            return DataAdapterFactory.Instance.GetLicenseUsageDataAdapter(tenantId ?? TenantId);
        }

        /// <summary>
        /// Each period's points become the sum of the points up to it.
        /// </summary>
        private static IEnumerable<T> Cumulate<T>(IEnumerable<T> usage) where T : PointsUsage
        {
            decimal sum = 0;
            List<T> periods = usage.OrderBy(u => u.DateTime).ToList();
            periods.ForEach(u => u.Points = sum += u.Points);
            return periods;
        }
    }
}
