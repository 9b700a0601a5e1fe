using System.Drawing;

namespace Fennorix.Windows.Controls.GraphDesign
{
    /// <summary>Geometry of the rectangular shapes and lines.</summary>
    public static class RectangularPainter
    {
        /// <summary>
        /// Points on the edges count as inside. RectangleF.Contains, by contrast, leaves out the
        /// right and bottom edges.
        /// </summary>
        public static bool IsInRectangle(PointF point, RectangleF rectangle)
        {
            return point.X >= rectangle.Left && point.X <= rectangle.Right && point.Y >= rectangle.Top && point.Y <= rectangle.Bottom;
        }

        /// <summary>
        /// This is left squared so callers can compare it with a squared radius without taking a
        /// root.
        /// </summary>
        public static float SquareDistance(PointF a, PointF b)
        {
            return (a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y);
        }
    }
}
