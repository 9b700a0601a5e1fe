using System;
using System.Windows.Forms;

namespace Fennorix.Windows.Controls.GraphDesign
{
    /// <summary>An entry of a shape's context menu.</summary>
    public class GraphMenuItem : ToolStripMenuItem
    {
        public GraphMenuItem(string text, EventHandler onClick) : base(text, null, onClick)
        {
        }
    }
}
