using System;
using System.Xml.Serialization;

namespace Fennorix.Windows.Controls.GraphDesign.Configuration
{
    /// <summary>A swim line of the canvas: its caption and its breadth (height when horizontal, width when vertical).</summary>
    [Serializable]
    public class SwimLine
    {
        [XmlAttribute]
        public string Text { get; set; }

        [XmlAttribute]
        public int Width { get; set; }
    }
}
