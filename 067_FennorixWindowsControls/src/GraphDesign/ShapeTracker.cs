using System;
using System.Drawing;
using Fennorix.Windows.Controls.GraphDesign.Interfaces;

namespace Fennorix.Windows.Controls.GraphDesign
{
    /// <summary>
    /// The frame drawn round a selected shape, with its resize grips. Hit gives the grip under a point as a
    /// (-1..1, -1..1) direction, (0,0) for the shape's body, and (-2,-2) for a miss.
    /// </summary>
    [Serializable]
    public class ShapeTracker
    {
        protected const float GripSize = 6;

        [NonSerialized]
        private IGraphSite _site;

        public ShapeTracker(IGraphSite site, RectangleF rectangle, bool resizable)
        {
            _site = site;
            Rectangle = rectangle;
            Resizable = resizable;
        }

        public RectangleF Rectangle { get; set; }

        public bool Resizable { get; set; }

        public IGraphSite Site => _site;

        /// <summary>
        /// Each direction component of -1, 0 or 1 picks the left or top edge, the centre, or the
        /// right or bottom edge. For example, (1,-1) on a 0,0,100,50 rectangle gives a grip at
        /// 97,-3 with size 6×6, centred on the top-right corner.
        /// </summary>
        public RectangleF Grip(Point direction)
        {
            float x = Rectangle.Left + (direction.X + 1) * Rectangle.Width / 2;
            float y = Rectangle.Top + (direction.Y + 1) * Rectangle.Height / 2;
            return new RectangleF(x - GripSize / 2, y - GripSize / 2, GripSize, GripSize);
        }

        public virtual Point Hit(PointF p)
        {
            if (Resizable)
            {
                // Grips are tested before the body, so a grip that overlaps the shape wins. (0,0)
                // is skipped because it stands for the body.
                for (int x = -1; x <= 1; x++)
                {
                    for (int y = -1; y <= 1; y++)
                    {
                        if ((x != 0 || y != 0) && Grip(new Point(x, y)).Contains(p)) return new Point(x, y);
                    }
                }
            }

            // RectangleF.Contains leaves out the right and bottom edges. A point there counts as
            // the body only when a grip does not already cover it.
            return Rectangle.Contains(p) ? new Point(0, 0) : new Point(-2, -2);
        }

        public void Paint(Graphics g)
        {
            using (var pen = new Pen(Color.DimGray) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
                g.DrawRectangle(pen, Rectangle.X, Rectangle.Y, Rectangle.Width, Rectangle.Height);
            if (!Resizable) return;
            for (int x = -1; x <= 1; x++)
            {
                for (int y = -1; y <= 1; y++)
                {
                    if (x == 0 && y == 0) continue;
                    RectangleF grip = Grip(new Point(x, y));
                    g.FillRectangle(Brushes.White, grip);
                    g.DrawRectangle(Pens.Black, grip.X, grip.Y, grip.Width, grip.Height);
                }
            }
        }
    }
}
