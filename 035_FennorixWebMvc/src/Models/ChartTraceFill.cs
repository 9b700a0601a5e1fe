namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// Supported ways to fill the color of a scatter plot.
    /// </summary>
    public enum ChartTraceFill
    {
        /// <summary>
        /// Area is defined as the region between this points' values and 0.
        /// </summary>
        ToZeroY,

        /// <summary>
        /// Area is defined as the region between this points' and the next points' values.
        /// </summary>
        ToNextY
    }
}
