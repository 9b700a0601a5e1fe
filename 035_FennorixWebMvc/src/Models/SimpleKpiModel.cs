using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A KPI in the KPIs menu.
    /// </summary>
    public class SimpleKpiModel
    {
        public Guid Id { get; set; }
        public Guid KpiOwner { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
