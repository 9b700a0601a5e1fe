/*
 * Places a dashboard item by id, X and Y position, width and height, tagged with a
 * DashboardItemType; CustomChartDashboardItemMessage extends it for charts.
 */
using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class CustomDashboardItemMessage
    {
        public Guid Id { get; set; }
        public int PositionX { get; set; }
        public int PositionY { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public Common.DashboardItemType ItemType { get; set; }
    }
}
