using System;
using System.Drawing;
using System.Drawing.Printing;
using Fennorix.Windows.Controls.GraphDesign.UI;

namespace Fennorix.Windows.Controls.GraphDesign.Printing
{
    /// <summary>Prints a graph: scaled to one page, or at full size over as many pages as it takes.</summary>
    public class GraphPrinter : PrintDocument
    {
        private readonly GraphControl _graphControl;
        private readonly bool _multiPage;
        private Bitmap _image;
        private int _page;

        public GraphPrinter(GraphControl graphControl, bool multiPage)
        {
            _graphControl = graphControl;
            _multiPage = multiPage;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            _page = 0;
            // The multi-page image is drawn once per print job, so every page cuts its tile from
            // the same bitmap. The single-page path renders its own image in PrintCanvas instead.
            _image = _multiPage ? _graphControl.GenerateGraphImage(Color.White) : null;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            if (!_multiPage)
            {
                _graphControl.PrintCanvas(this, e);
                return;
            }

            Rectangle m = e.MarginBounds;
            // Each tile is one margin rectangle in size, and tiles print row by row. For example,
            // a 1200×800 image with 500×700 margins gives 3 columns and 2 rows, which is 6 pages.
            int columns = Math.Max(1, (int)Math.Ceiling((double)_image.Width / m.Width));
            int rows = Math.Max(1, (int)Math.Ceiling((double)_image.Height / m.Height));
            int column = _page % columns, row = _page / columns;
            e.Graphics.DrawImage(_image, m, new Rectangle(column * m.Width, row * m.Height, m.Width, m.Height), GraphicsUnit.Pixel);
            _page++;
            e.HasMorePages = _page < columns * rows;
        }

        protected override void OnEndPrint(PrintEventArgs e)
        {
            base.OnEndPrint(e);
            _image?.Dispose();
            _image = null;
        }
    }
}
