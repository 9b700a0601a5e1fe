/*
 * Holds one chart point: a timestamp paired with an integer value.
 */
using System;

namespace Fennorix.BusinessLayer.Statistics
{
    public class ActivityChartItem
    {
        public DateTime DateTime { get; set; }
        public int Value { get; set; }
    }
}
