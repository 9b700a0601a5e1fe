using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A chart shown on a dashboard.
    /// </summary>
    public class ChartDashboardItemModel : DashboardItemModel
    {
        public Guid ChartId { get; set; }
        public bool IsPersonal { get; set; }
    }
}
