using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A dashboard in the dashboards menu.
    /// </summary>
    public class SimpleDashboardModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsPersonal { get; set; }
    }
}
