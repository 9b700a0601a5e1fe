/*
 * Carries chart data as two lists of dated integer points, with slice, unit, item type and package
 * settings.
 */
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Statistics
{
    public class ActivityChart
    {
        public List<ActivityChartItem> StartedItems { get; set; }
        public List<ActivityChartItem> EndedItems { get; set; }
        public string SliceUnit { get; set; }
        /// <summary>
        /// No range is enforced here; any int is accepted.
        /// </summary>
        public int SliceCount { get; set; }
        public string ChartUnit { get; set; }
        public ActivityChartItemType ItemType { get; set; }
        public System.Guid PackageId { get; set; }
    }
}
