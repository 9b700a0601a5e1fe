namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A chart's layout (Plotly): title, bar mode and axes.
    /// </summary>
    public class ChartLayout
    {
        public string Title { get; set; }
        public ChartBarMode BarMode { get; set; }
        public ChartAxis XAxis { get; set; }
        public ChartAxis YAxis { get; set; }
    }
}
