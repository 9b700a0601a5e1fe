/*
 * Bundles one measure item and a list of dimension items with a flow Guid.
 */
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Lists
{
    public class ChartData
    {
        public ChartDataItem Measure { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        public List<ChartDataItem> Dimensions { get; set; }

        public Guid FlowId { get; set; }
    }
}
