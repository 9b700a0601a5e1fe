using System;
using Fennorix.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A chart in the charts list.
    /// </summary>
    public class SimpleChartModel
    {
        /// <summary>
        /// Carries no columns, filters or paging, unlike ChartModel.
        /// </summary>
        public Guid Id { get; set; }
        public Guid PackageId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public ChartType ChartType { get; set; }
        public bool IsPersonal { get; set; }
        public Guid ChartOwner { get; set; }
    }
}
