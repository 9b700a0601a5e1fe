using System;
using Fennorix.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A KPI shown on a dashboard, with the KPI it reads.
    /// </summary>
    public class KpiDashboardItemModel : DashboardItemModel
    {
        public Guid KpiId { get; set; }
        public bool IsPersonal { get; set; }
        public GraphicKpiType GraphicType { get; set; }
        public KpiModel DataModel { get; set; }
    }
}
