namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// The available types of data supported by Plotly.
    /// </summary>
    public enum ChartTraceType
    {
        /// <summary>
        /// Creates a scatter plot, and can be used to define a line chart and bubble chart.
        /// </summary>
        Scatter,

        /// <summary>
        /// Creates a bar chart.
        /// </summary>
        Bar,

        /// <summary>
        /// Creates a pie chart.
        /// </summary>
        Pie
    }
}
