using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A view shown on a dashboard.
    /// </summary>
    public class ViewDashboardItemModel : DashboardItemModel
    {
        public Guid ViewId { get; set; }
        public bool IsPersonal { get; set; }
    }
}
