using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// The value of a KPI: a stored KPI by its id, or the KPI being edited.
    /// </summary>
    public class KpiDataRequest
    {
        public Guid KpiId { get; set; }
        public bool IsPersonal { get; set; }
        public KpiModel Kpi { get; set; }
    }
}
