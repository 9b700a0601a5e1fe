namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// The supported types of bar charts.
    /// </summary>
    public enum ChartBarOrientation
    {
        /// <summary>
        /// Vertical
        /// </summary>
        V,

        /// <summary>
        /// Horizontal
        /// </summary>
        H
    }
}
