/*
 * Provides a pass-through node: four side connectors that each allow both directions, a
 * double-ring circle in EventColor, and validation that wants at least one incoming and exactly
 * one standard outgoing connection. Both constructors build the same connectors, color and 30x30
 * size; the one taking a StepConfigBase lets a caller supply its own configuration. DrawStep
 * paints the fill and two rings, then calls the virtual DrawMarker for any subclass symbol.
 * Thumbnails are loaded from Resources and kept in static fields shared by all instances.
 */
using System;
using System.Drawing;

using Fennorix.Steps.Design;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;
using Fennorix.Bpmn.Design.Events.Forms;
using Fennorix.Steps.Design.Forms;
using Fennorix.Bpmn.Design.Properties;
using Fennorix.Bpmn.Configuration.Events;
using Fennorix.Steps.Configuration;

namespace Fennorix.Bpmn.Design.Events
{
    [Serializable]
    [FennorixStep("1F16AE27-D2FA-4680-B36A-214E64D5FB3F")]
    public class IntermediateEvent : StepDesignBase
    {
        private static Bitmap _largeThumbnail;
        private static Bitmap _smallThumbnail;
        public IntermediateEvent()
            :base(new IntermediateEventConfiguration())
        {
            // ConnectorDirection.Both lets each side both receive and send, unlike the
            // inbound-only end event.
            Connectors.Add(this, ConnectorLocation.Left, ConnectorDirection.Both);
            Connectors.Add(this, ConnectorLocation.Top, ConnectorDirection.Both);
            Connectors.Add(this, ConnectorLocation.Right, ConnectorDirection.Both);
            Connectors.Add(this, ConnectorLocation.Bottom, ConnectorDirection.Both);
            NodeColor = EventColor;

            MinSize = new Size(30, 30);
            Width = MinSize.Width;
            Height = MinSize.Height;
        }

        public IntermediateEvent(StepConfigBase config)
            :base(config)
        {
            Connectors.Add(this, ConnectorLocation.Left, ConnectorDirection.Both);
            Connectors.Add(this, ConnectorLocation.Top, ConnectorDirection.Both);
            Connectors.Add(this, ConnectorLocation.Right, ConnectorDirection.Both);
            Connectors.Add(this, ConnectorLocation.Bottom, ConnectorDirection.Both);
            NodeColor = EventColor;

            MinSize = new Size(30, 30);
            Width = MinSize.Width;
            Height = MinSize.Height;
        }

        public override FrmStepBase GetConfigForm()
        {
            return new FrmIntermediateEvent();
        }

        protected override void DrawStep(Graphics g)
        {
            // The inner ring is inset 4 pixels on each side and sized from Width and Height, so a
            // 30x30 node gets a 22x22 inner ellipse at (X+4, Y+4).
            RectangleF inner = new RectangleF(Rectangle.X + 4, Rectangle.Y + 4, Width - 8, Height-8);

            using (System.Drawing.Brush brush = CreateBackgroundBrush())
            {
                g.FillEllipse(brush, Rectangle);
            }

            // Both rings share one 2-pixel pen, giving the double outline.
            using (Pen pen = new Pen(MarkerColor, 2))
            {
                g.DrawEllipse(pen, Rectangle);
                g.DrawEllipse(pen, inner);
            }

            DrawMarker(g);
        }

        protected virtual void DrawMarker(Graphics g)
        {

        }

        public override ValidationResult ValidateNode()
        {
            ValidationResult result = new ValidationResult(this);
            int inputCount = GetInputConnections().Count;
            int outputCount = GetStandardOutputConnections().Count;
            // Either side being empty gives one error; this check and the next are independent, so
            // a node with no input and two outputs gets both errors.
            if (inputCount == 0 || outputCount == 0)
                result.AddError(string.Format(Resources.EventMissingConnections, this.Name));

            // More than one standard output is an error, so exactly one is the only passing output
            // count.
            if (outputCount > 1)
                result.AddError(string.Format(Resources.EventHasTooManyConnections, this.Name));

            return result;
        }

        public override bool ResizeOnTextChange
        {
            get { return false; }
        }

        public override Bitmap StepLargeThumbnail
        {
            get
            {
                // Reloaded when unset or when the cached bitmap reports pixel format 0
                // (Undefined).
                if (IntermediateEvent._largeThumbnail == null || IntermediateEvent._largeThumbnail.PixelFormat == 0) IntermediateEvent._largeThumbnail = Resources.IntermediateEventLarge;
                return IntermediateEvent._largeThumbnail;
            }
        }

        public override Bitmap StepThumbnail
        {
            get
            {
                if (IntermediateEvent._smallThumbnail == null || IntermediateEvent._smallThumbnail.PixelFormat == 0) IntermediateEvent._smallThumbnail = Resources.IntermediateEventSmall;
                return IntermediateEvent._smallThumbnail;
            }
        }

        public override string ShapeDescription
        {
            get { return Resources.IntermediateEventDescription; }
        }

        public override string ShapeName
        {
            get { return Resources.IntermediateEvent; }
        }

        public override string ShapeCategory
        {
            get { return Resources.Events; }
        }
    }
}
