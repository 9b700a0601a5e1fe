/*
 * A dashboard item that adds a chart id and a personal flag to the inherited position, size and
 * item type.
 */
using System;
using Fennorix.BusinessLayer.Messages.Statistics;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class CustomChartDashboardItemMessage : CustomDashboardItemMessage
    {
        public Guid ChartId { get; set; }
        public bool IsPersonal { get; set; }
    }
}
