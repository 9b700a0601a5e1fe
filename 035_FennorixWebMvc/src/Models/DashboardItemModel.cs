using System;
using Fennorix.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// An item of a dashboard and its place on the grid.
    /// </summary>
    public class DashboardItemModel
    {
        public Guid Id { get; set; }
        public int PositionX { get; set; }
        public int PositionY { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public DashboardItemType ItemType { get; set; }
    }
}
