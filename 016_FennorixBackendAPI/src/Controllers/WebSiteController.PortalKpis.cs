using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The values of the KPI types the portal's new-KPI form offers, one operation a type
    /// ("Get" + the type + "Kpi", as 035's KpiActions names them), gated as GetFlowKpi is.
    /// </summary>
    public partial class WebSiteController
    {
        /// <summary>
        /// KPI calls run under the ToolConfiguration session and the ReadGraphQuery gate, not the
        /// web-site session used by the other portal calls.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetActionCountKpi(KpiRequest req)
        {
            // Every method here differs only in the KpiType it passes. The request itself goes on
            // unchanged.
            return TemplateKpiAction.GetKpiOfType(KpiType.ActionCount, req);
        }

        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetActionDistributionKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetKpiOfType(KpiType.ActionDistribution, req);
        }

        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetAverageTaskDurationKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetKpiOfType(KpiType.AverageTaskDuration, req);
        }

        /// <summary>
        /// The InDays reads are their own KpiType values with their own calls, not a unit option on
        /// AverageTaskDuration.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetAverageTaskDurationInDaysKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetKpiOfType(KpiType.AverageTaskDurationInDays, req);
        }

        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetCurrentFlowsKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetKpiOfType(KpiType.CurrentFlows, req);
        }

        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetMaximumTaskDurationKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetKpiOfType(KpiType.MaximumTaskDuration, req);
        }

        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetMaximumTaskDurationInDaysKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetKpiOfType(KpiType.MaximumTaskDurationInDays, req);
        }

        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetMinimumTaskDurationKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetKpiOfType(KpiType.MinimumTaskDuration, req);
        }

        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetMinimumTaskDurationInDaysKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetKpiOfType(KpiType.MinimumTaskDurationInDays, req);
        }

        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetResolvedFlowsKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetKpiOfType(KpiType.ResolvedFlows, req);
        }

        /// <summary>
        /// Counts and their distributions are separate KpiType values, each with its own call.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetResolvedFlowsDistributionKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetKpiOfType(KpiType.ResolvedFlowsDistribution, req);
        }

        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetResolvedFlowsDurationInDaysKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetKpiOfType(KpiType.ResolvedFlowsDurationInDays, req);
        }

        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetResolvedTasksKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetKpiOfType(KpiType.ResolvedTasks, req);
        }

        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetResolvedTasksDistributionKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetKpiOfType(KpiType.ResolvedTasksDistribution, req);
        }

        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetResolvedTasksDurationInDaysKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetKpiOfType(KpiType.ResolvedTasksDurationInDays, req);
        }

        /// <summary>
        /// ResolvedTasksTraceDurationInDays is its own type beside ResolvedTasksDurationInDays, not
        /// a flag on it.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetResolvedTasksTraceDurationInDaysKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetKpiOfType(KpiType.ResolvedTasksTraceDurationInDays, req);
        }

        [HttpPost]
        [Session(ToolOperation.ToolConfiguration)]
        [PackageValidation(PackageOperation.ReadGraphQuery)]
        public KpiResponse GetTotalActionsKpi(KpiRequest req)
        {
            return TemplateKpiAction.GetKpiOfType(KpiType.TotalActions, req);
        }
    }
}
