using System;
using System.Collections.Generic;
using System.Drawing;

namespace Fennorix.Windows.Controls.GraphDesign
{
    /// <summary>A toolbox entry: what a shape class is called, where it is listed, and the key that creates it.</summary>
    public class ShapeSummary : IComparable<ShapeSummary>
    {
        public string ShapeKey { get; set; }
        public string ShapeName { get; set; }
        public string Description { get; set; }
        public string ShapeCategory { get; set; }
        public Bitmap Thumbnail { get; set; }
        public Type ShapeType { get; set; }
        public object InitializationData { get; set; }
        public bool Visible { get; set; } = true;

        public int CompareTo(ShapeSummary other)
        {
            return string.Compare(ShapeName, other?.ShapeName, StringComparison.CurrentCulture);
        }
    }

    /// <summary>The shape summaries a canvas knows, by shape key. A worklet's summary is added under its id.</summary>
    public class ShapeSummaryCollection : Dictionary<string, ShapeSummary>
    {
        public ShapeSummaryCollection() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        public void Add(Guid key, ShapeSummary summary)
        {
            Add(key.ToString(), summary);
        }
    }
}
