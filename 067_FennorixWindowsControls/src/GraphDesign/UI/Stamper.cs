using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fennorix.Windows.Controls.GraphDesign.UI
{
    /// <summary>The mini-map: the whole graph drawn small; a click scrolls the canvas to that place.</summary>
    public class Stamper : Control
    {
        private GraphControl _graphControl;

        public Stamper()
        {
            // Double buffered because every paint redraws the whole graph image.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public float Zoom { get; set; } = 0.2f;

        public GraphControl GraphControl
        {
            get { return _graphControl; }
            set
            {
                // Unhooks the previous control, so a replaced canvas no longer repaints this map.
                if (_graphControl != null) _graphControl.Invalidated -= GraphControl_Invalidated;
                _graphControl = value;
                if (_graphControl != null) _graphControl.Invalidated += GraphControl_Invalidated;
                Invalidate();
            }
        }

        private void GraphControl_Invalidated(object sender, InvalidateEventArgs e)
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_graphControl == null) return;
            // A new bitmap is generated on every paint and disposed right after drawing.
            using (Bitmap image = _graphControl.GenerateGraphImage(BackColor))
                e.Graphics.DrawImage(image, 0, 0, image.Width * Zoom, image.Height * Zoom);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (_graphControl == null) return;
            // Map point to canvas point: divide by this Zoom, multiply by the canvas Zoom. With
            // Zoom 0.2 and canvas Zoom 1, a click at (20, 10) gives (100, 50).
            var center = new Point((int)(e.X / Zoom * _graphControl.Zoom), (int)(e.Y / Zoom * _graphControl.Zoom));
            // Scrolls so that point sits mid-view, clamped at 0 near the top-left edge.
            _graphControl.AutoScrollPosition = new Point(Math.Max(0, center.X - _graphControl.ClientSize.Width / 2), Math.Max(0, center.Y - _graphControl.ClientSize.Height / 2));
            _graphControl.Invalidate();
        }
    }
}
