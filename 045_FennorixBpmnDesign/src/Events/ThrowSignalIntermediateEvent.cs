/*
 * Design-time shape for an intermediate event that sends a signal. It builds its configuration,
 * fills a solid triangle marker at the centre of the shape, and exposes cached thumbnails along
 * with a name and description taken from resources. It overrides neither validation nor the
 * configuration form, so both are inherited.
 */
using System;
using System.Drawing;
using Fennorix.Bpmn.Configuration.Events;
using Fennorix.Bpmn.Design.Properties;
using Fennorix.Steps.Configuration;
using Fennorix.Windows.Controls.GraphDesign.Attributes;

namespace Fennorix.Bpmn.Design.Events
{
    [Serializable]
    [FennorixStep("75B892FC-E2BC-4F5B-BEF8-7512B94C2309")]
    public class ThrowSignalIntermediateEvent : IntermediateEvent
    {
        /// <summary>
        /// Each instance receives its own new ThrowSignalIntermediateEventConfiguration through the
        /// base constructor.
        /// </summary>
        public ThrowSignalIntermediateEvent()
            : base(new ThrowSignalIntermediateEventConfiguration())
        {
        }

        protected override void DrawMarker(Graphics g)
        {
            const float angle = (float) (Math.PI/6.0);
            // Same triangle geometry as the catch event, but filled and without the 2-unit
            // reduction. A 35 by 35 shape gives r = 20: the apex sits 10 above the centre and the
            // base corners about 8.7 to either side and 5.8 below.
            var r = Math.Min(Height, Width) * (4f / 7f);
            using (Brush p = new SolidBrush(MarkerColor))
                g.FillPolygon(p,
                              new[]
                                  {
                                      new PointF(Rectangle.X + Rectangle.Width / 2f, Rectangle.Y + Rectangle.Height / 2f - r / 2f),
                                      new PointF((float)(Rectangle.X + Rectangle.Width / 2f + r / 2 * Math.Cos(angle)), (float)(Rectangle.Y + Rectangle.Height / 2f + r / 2 * Math.Tan(angle))),
                                      new PointF((float)(Rectangle.X + Rectangle.Width / 2f - r / 2 * Math.Cos(angle)), (float)(Rectangle.Y + Rectangle.Height / 2f + r / 2 * Math.Tan(angle)))
                                  });
        }

        /// <summary>
        /// Static cache shared by every instance. StepLargeThumbnail reloads the resource when this
        /// field is null or its PixelFormat reads as zero.
        /// </summary>
        private static Bitmap _largeThumbnail;

        public override Bitmap StepLargeThumbnail
        {
            get
            {
                if (_largeThumbnail == null || _largeThumbnail.PixelFormat == 0)
                {
                    _largeThumbnail = Resources.ThrowSignalIntermediateEventLarge;
                }
                return _largeThumbnail;
            }
        }

        /// <summary>
        /// Same caching rule for the small thumbnail returned by StepThumbnail.
        /// </summary>
        private static Bitmap _smallThumbnail;

        public override Bitmap StepThumbnail
        {
            get
            {
                if (_smallThumbnail == null || _smallThumbnail.PixelFormat == 0)
                {
                    _smallThumbnail = Resources.ThrowSignalIntermediateEventSmall;
                }
                return _smallThumbnail;
            }
        }

        public override string ShapeDescription
        {
            get { return Resources.ThrowSignalIntermediateEventDescription; }
        }

        public override string ShapeName
        {
            get { return Resources.ThrowSignalIntermediateEvent; }
        }
    }
}
