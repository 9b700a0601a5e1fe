using System.Collections.Generic;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A chart's traces and layout, as the site's chart script draws them.
    /// </summary>
    public class ChartDataModel
    {
        public List<ChartTrace> Data { get; set; } = new List<ChartTrace>();
        public ChartLayout Layout { get; set; } = new ChartLayout();
    }
}
