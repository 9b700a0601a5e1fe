using System.Collections.Generic;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// One data series of a chart (Plotly trace): X and Y values, the values' labels and the keys
    /// of the items they stand for.
    /// </summary>
    public class ChartTrace
    {
        public ChartTraceType Type { get; set; }
        public ChartBarOrientation Orientation { get; set; }
        public string Name { get; set; }
        public List<object> Values { get; set; }
        public List<object> NameKeys { get; set; }
        public List<object> X { get; set; }
        public List<object> Y { get; set; }
        public ChartMarker Marker { get; set; }
    }
}
