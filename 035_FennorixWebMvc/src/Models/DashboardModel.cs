using System;
using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A dashboard: its layout and the views, charts and KPIs placed on it. A personal dashboard
    /// belongs to its member; a system dashboard is the package's.
    /// </summary>
    public class DashboardModel
    {
        public Guid Id { get; set; }
        public Guid PackageId { get; set; }
        public Guid MemberId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public CustomDashboardLayout Layout { get; set; }
        public bool IsSystemDashboard { get; set; }
        public bool IsPersonal => MemberId != Guid.Empty;
        public List<DashboardItemModel> Items { get; set; } = new List<DashboardItemModel>();
    }
}
