using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// A dashboard with the views, charts and KPIs it shows.
    /// </summary>
    [Serializable]
    public class CustomDashboardWithItemsMessage : CustomDashboardMessage
    {
        [XmlArrayItem(typeof(CustomViewDashboardItemMessage)), XmlArrayItem(typeof(CustomChartDashboardItemMessage)), XmlArrayItem(typeof(CustomKpiDashboardItemMessage))]
        public List<CustomDashboardItemMessage> Items { get; set; }
    }
}
