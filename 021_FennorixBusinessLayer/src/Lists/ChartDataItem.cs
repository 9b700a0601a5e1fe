/*
 * Describes one chart field by key, display text, a SortByText flag and a Type.
 */
using System;

namespace Fennorix.BusinessLayer.Lists
{
    public class ChartDataItem
    {
        public string Key { get; set; }

        public string Text { get; set; }

        public bool SortByText { get; set; }

        public Type DataType { get; set; }
    }
}
