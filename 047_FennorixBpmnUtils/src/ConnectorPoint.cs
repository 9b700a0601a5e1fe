/*
 * Pairs a floating-point position with a name for one connection point.
 */
using System.Drawing;

namespace Fennorix.Bpmn.Utils
{
    internal class ConnectorPoint
    {
        public PointF Point { get; set; }
        public string Name { get; set; }
        public ConnectorPoint(PointF point, string name) 
        {
            Point = point;
            Name = name;
        }
    }
}
