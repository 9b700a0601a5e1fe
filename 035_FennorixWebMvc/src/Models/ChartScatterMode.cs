using System.Runtime.Serialization;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// The supported types of scatter models.
    /// </summary>
    public enum ChartScatterMode
    {
        /// <summary>
        /// Markers
        /// </summary>
        [EnumMember(Value = "markers")]
        Markers,

        /// <summary>
        /// Lines
        /// </summary>
        [EnumMember(Value = "lines")]
        Lines,

        /// <summary>
        /// Lines and markers
        /// </summary>
        [EnumMember(Value = "lines+markers")]
        LineAndMarkers
    }
}
