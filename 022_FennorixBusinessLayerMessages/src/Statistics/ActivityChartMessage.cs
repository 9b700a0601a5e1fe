using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Statistics
{
    /// <summary>
    /// The flows or tasks started and ended in each slice of time under a package: the request
    /// names the package, the item type, the slice unit (a DatePart name) and the slice count;
    /// the reply adds the items.
    /// </summary>
    [Serializable]
    public class ActivityChartMessage : BaseRequestWithSession, IPackageRequest
    {
        public Guid PackageId { get; set; }
        public string ItemType { get; set; }
        public string SliceUnit { get; set; }
        public int SliceCount { get; set; }
        public string ChartUnit { get; set; }
        public string TimeZone { get; set; }
        public List<ActivityChartItemMessage> StartedItems { get; set; }
        public List<ActivityChartItemMessage> EndedItems { get; set; }
    }
}
