using System.Collections.Generic;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A chart trace's marker (Plotly).
    /// </summary>
    public class ChartMarker
    {
        public string Color { get; set; }
        public List<decimal> Size { get; set; }
    }
}
