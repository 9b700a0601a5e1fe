using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The values of the KPI types the portal's new-KPI form offers (current and resolved flows
    /// and tasks, the tasks' durations, the actions' count and distribution), each computed as its
    /// type names it over the KPI's packages and filters.
    /// </summary>
    public partial class TemplateKpiAction
    {
        public KpiResponse GetKpiOfType(KpiType kpiType, KpiRequest req)
        {
            return GetValue(req, false, (a, c, x) => a.GetKpiOfType(kpiType, c, x));
        }
    }
}
