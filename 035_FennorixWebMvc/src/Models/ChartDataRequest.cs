using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// The data of a chart: a stored chart by its id, or the chart being edited.
    /// </summary>
    public class ChartDataRequest
    {
        public Guid ChartId { get; set; }
        public bool IsPersonal { get; set; }
        public ChartModel Chart { get; set; }
    }
}
