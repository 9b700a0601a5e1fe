namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// The supported sizing modes for a bubble chart.
    /// </summary>
    public enum SizeMode
    {
        /// <summary>
        /// The <see cref="ChartTrace.Marker"/> represents the radius of the bubble.
        /// </summary>
        Radius,

        /// <summary>
        /// The <see cref="ChartTrace.Marker"/> represents the diameter of the bubble.
        /// </summary>
        Diameter
    }
}
