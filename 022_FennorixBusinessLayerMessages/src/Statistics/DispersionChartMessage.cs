using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Statistics
{
    /// <summary>
    /// How long the flows or tasks of a package took: one point per item, with the average.
    /// </summary>
    [Serializable]
    public class DispersionChartMessage
    {
        public List<StageDispersionResponse> Items { get; set; }
        public decimal AverageHours { get; set; }
    }
}
