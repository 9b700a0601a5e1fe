using System;
using Fennorix.BusinessLayer.Messages.Templates;

namespace Fennorix.Export.Messages.Templates
{
    /// <summary>
    /// A dashboard as a dashboards export file holds it: the dashboard and its items.
    /// </summary>
    [Serializable]
    public class DashboardMessage : CustomDashboardWithItemsMessage
    {
    }
}
