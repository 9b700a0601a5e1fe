using Fennorix.BusinessLayer.Templates.Views;
using Fennorix.Common;
using Fennorix.DataLayer.Lists;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Templates.TemplateKpiDataAdapters
{
    /// <summary>
    /// The values of the KPI types the portal's new-KPI form offers, each computed as its type
    /// names it over the rows of the flows, tasks or actions of the KPI's packages and filters:
    /// current flows are those not finished, resolved ones those finished; a task (an addressee's
    /// row) is resolved when answered, its duration runs from its step's start to the answer, its
    /// trace duration from its flow's start to the answer; current actions are those some
    /// addressee has not read. A distribution is the share, in percent, of all the rows.
    /// </summary>
    public partial class TemplateKpiDataAdapter
    {
        private const string FlowResolved = "f.time_finished IS NOT NULL";
        private const string TaskResolved = "t.time_responded IS NOT NULL";
        private const string TaskHours = "EXTRACT(EPOCH FROM t.time_responded - s.time_started) / 3600";
        private const string TaskTraceHours = "EXTRACT(EPOCH FROM t.time_responded - f.time_started) / 3600";
        private const string FlowHours = "EXTRACT(EPOCH FROM f.time_finished - f.time_started) / 3600";

        public KpiData GetKpiOfType(KpiType kpiType, KpiConstraints kpiConstraints, DataAccessContext context)
        {
            PackageListSource flows = PackageListSource.Flows, tasks = PackageListSource.StepsTo("Task"), actions = PackageListSource.Actions;
            switch (kpiType)
            {
                case KpiType.CurrentFlows: return Compute(flows, Count("NOT (" + FlowResolved + ")"), kpiConstraints, context);
                case KpiType.ResolvedFlows: return Compute(flows, Count(FlowResolved), kpiConstraints, context);
                case KpiType.ResolvedFlowsDistribution: return Compute(flows, Share(FlowResolved), kpiConstraints, context);
                case KpiType.ResolvedFlowsDurationInDays: return Compute(flows, Of("AVG", FlowHours + " / 24", FlowResolved), kpiConstraints, context);
                case KpiType.ResolvedTasks: return Compute(tasks, Count(TaskResolved), kpiConstraints, context);
                case KpiType.ResolvedTasksDistribution: return Compute(tasks, Share(TaskResolved), kpiConstraints, context);
                case KpiType.AverageTaskDuration: return Compute(tasks, Of("AVG", TaskHours, TaskResolved), kpiConstraints, context);
                case KpiType.AverageTaskDurationInDays:
                case KpiType.ResolvedTasksDurationInDays: return Compute(tasks, Of("AVG", TaskHours + " / 24", TaskResolved), kpiConstraints, context);
                case KpiType.ResolvedTasksTraceDurationInDays: return Compute(tasks, Of("AVG", TaskTraceHours + " / 24", TaskResolved), kpiConstraints, context);
                case KpiType.MaximumTaskDuration: return Compute(tasks, Of("MAX", TaskHours, TaskResolved), kpiConstraints, context);
                case KpiType.MaximumTaskDurationInDays: return Compute(tasks, Of("MAX", TaskHours + " / 24", TaskResolved), kpiConstraints, context);
                case KpiType.MinimumTaskDuration: return Compute(tasks, Of("MIN", TaskHours, TaskResolved), kpiConstraints, context);
                case KpiType.MinimumTaskDurationInDays: return Compute(tasks, Of("MIN", TaskHours + " / 24", TaskResolved), kpiConstraints, context);
                case KpiType.ActionCount: return Compute(actions, Count(actions.CurrentCondition), kpiConstraints, context);
                case KpiType.ActionDistribution: return Compute(actions, Share(actions.CurrentCondition), kpiConstraints, context);
                case KpiType.TotalActions: return Compute(actions, "COUNT(*)", kpiConstraints, context);
                default:
                    throw new FunctionalException("KPI type not computed by its type: " + kpiType);
            }
        }

        private static string Count(string condition)
        {
            return "COUNT(*) FILTER (WHERE " + condition + ")";
        }

        private static string Share(string condition)
        {
            return "COALESCE(100.0 * " + Count(condition) + " / NULLIF(COUNT(*), 0), 0)";
        }

        private static string Of(string aggregate, string expression, string condition)
        {
            return "COALESCE(" + aggregate + "(" + expression + ") FILTER (WHERE " + condition + "), 0)";
        }

        private KpiData Compute(PackageListSource source, string aggregate, KpiConstraints kpiConstraints, DataAccessContext context)
        {
            kpiConstraints.ListConstraints.CurrentOnly = false;
            var lists = new PackageListDataAdapter { TenantId = TenantId };
            return new KpiData { Value = lists.GetAggregate(source, kpiConstraints.ListConstraints, (column, parameters) => aggregate, context) };
        }
    }
}
