namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A chart axis (Plotly).
    /// </summary>
    public class ChartAxis
    {
        public string Title { get; set; }
    }
}
