/*
 * Extends the end event node with its own configuration, thumbnails and texts, and draws a filled
 * disc in the middle of the ring through the DrawMarker hook that EndEvent.DrawStep calls last.
 * Its constructor goes through EndEvent's config constructor, so it gets the four inbound
 * connectors but not the hidden _ExitSubProcess one.
 */
using System;
using System.Drawing;

using Fennorix.Windows.Controls.GraphDesign.Attributes;
using Fennorix.Bpmn.Design.Properties;
using Fennorix.Bpmn.Configuration.Events;

namespace Fennorix.Bpmn.Design.Events
{
    [Serializable]
    [FennorixStep("6460FD7E-4763-4951-B886-5705257286DB")]
    public class TerminateEndEvent : EndEvent
    {
        /// <summary>
        /// Separate from EndEvent's private caches, so the two classes keep their own images.
        /// </summary>
        private static Bitmap _largeThumbnail;
        private static Bitmap _smallThumbnail;
        public TerminateEndEvent()
            :base(new TerminateEndEventConfiguration())
        {

        }

        protected override void DrawMarker(Graphics g)
        {
            // The disc diameter is 4/7 of the shorter side, centred on the node: for 30x30 at
            // (0,0), sz is about 17.14 and the disc starts at about 6.43 on each axis.
            float sz = Math.Min(Height, Width) * 4f / 7f;
            using (Brush brush = new SolidBrush(MarkerColor))
            {
                g.FillEllipse(brush, 
                        Rectangle.X + Rectangle.Width/2f - (sz/2f),
                        Rectangle.Y + Rectangle.Height/2f - (sz/2f),
                        sz,
                        sz
                    );
            }
        }

        public override Bitmap StepLargeThumbnail
        {
            get
            {
                if (TerminateEndEvent._largeThumbnail == null || TerminateEndEvent._largeThumbnail.PixelFormat == 0) TerminateEndEvent._largeThumbnail = Resources.TerminateEndEventLarge;
                return TerminateEndEvent._largeThumbnail;
            }
        }

        public override Bitmap StepThumbnail
        {
            get
            {
                if (TerminateEndEvent._smallThumbnail == null || TerminateEndEvent._smallThumbnail.PixelFormat == 0) TerminateEndEvent._smallThumbnail = Resources.TerminateEndEventSmall;
                return TerminateEndEvent._smallThumbnail;
            }
        }

        public override string ShapeDescription
        {
            get { return Resources.TerminateEndEventDescription; }
        }

        public override string ShapeName
        {
            get { return Resources.TerminateEndEvent; }
        }

        public override string ShapeCategory
        {
            get { return Resources.Events; }
        }
    }
}
