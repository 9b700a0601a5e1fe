using System;
using System.Collections.Generic;

namespace Fennorix.Windows.Controls.GraphDesign.Configuration
{
    /// <summary>The canvas settings a template stores with its graph.</summary>
    [Serializable]
    public class GraphGraphicConfiguration
    {
        public LinePathStyle DefaultConnectionPath { get; set; } = LinePathStyle.Rectangular;
        /// <summary>
        /// The grid spacing defaults to 20.
        /// </summary>
        public int GridSize { get; set; } = 20;
        public bool ShowGrid { get; set; }
        /// <summary>
        /// The swim line lists start empty, not null.
        /// </summary>
        public List<SwimLine> HorizontalSwimLines { get; set; } = new List<SwimLine>();
        public List<SwimLine> VerticalSwimLines { get; set; } = new List<SwimLine>();
    }
}
