/*
 * Provides a node that only receives connections: four visible inbound connectors on its sides, a
 * pale red circle with a thick ring, and validation requiring at least one incoming connection.
 * Both constructors set the same connectors, color and 30x30 size, but only the parameterless one
 * adds a hidden outbound connector named _ExitSubProcess. DrawStep paints the fill and rings and
 * then calls the virtual DrawMarker so subclasses can draw a symbol on top. Thumbnails come from
 * Resources and are cached in static fields shared by every instance.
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
    [FennorixStep("DA487400-7393-4892-A6FB-27E605333473")]
    public class EndEvent : StepDesignBase
    {
        private static Bitmap _largeThumbnail;
        private static Bitmap _smallThumbnail;
        public EndEvent()
            :base(new EndEventConfiguration())
        {
            Connectors.Add(this, ConnectorLocation.Left, ConnectorDirection.In);
            Connectors.Add(this, ConnectorLocation.Top, ConnectorDirection.In);
            Connectors.Add(this, ConnectorLocation.Right, ConnectorDirection.In);
            Connectors.Add(this, ConnectorLocation.Bottom, ConnectorDirection.In);
            // Placed at no location and hidden, so it stays off the drawn outline; the config
            // constructor does not create it.
            Connector connector = Connectors.Add(this, ConnectorLocation.Undefined, ConnectorDirection.Out, false);
            connector.Visible = false;
            connector.Name = "_ExitSubProcess";

            NodeColor = Color.FromArgb(255, 192, 192);

            MinSize = new Size(30, 30);
            Width = MinSize.Width;
            Height = MinSize.Height;
        }

        /// <summary>
        /// Used by subclasses such as TerminateEndEvent to pass their own configuration.
        /// </summary>
        public EndEvent(StepConfigBase config)
            : base(config)
        {
            Connectors.Add(this, ConnectorLocation.Left, ConnectorDirection.In);
            Connectors.Add(this, ConnectorLocation.Top, ConnectorDirection.In);
            Connectors.Add(this, ConnectorLocation.Right, ConnectorDirection.In);
            Connectors.Add(this, ConnectorLocation.Bottom, ConnectorDirection.In);
            NodeColor = Color.FromArgb(255, 192, 192);

            MinSize = new Size(30, 30);
            Width = MinSize.Width;
            Height = MinSize.Height;
        }

        public override FrmStepBase GetConfigForm()
        {
            return new FrmEndEvent();
        }

        protected override void DrawStep(Graphics g)
        {
            using (Brush brush = CreateBackgroundBrush())
            {
                g.FillEllipse(brush, Rectangle.X, Rectangle.Y, Rectangle.Width, Rectangle.Height);
            }

            // The 4-pixel pen is centred on an ellipse inset by 2, so the thick stroke runs from
            // the edge 4 pixels inward: on a 30x30 node at (0,0) it follows (2,2,26,26). A 1-pixel
            // outline on the full bounds comes after it.
            using (Pen pen = new Pen(MarkerColor, 4))
            {
                g.DrawEllipse(pen, Rectangle.X + 2, Rectangle.Y + 2, Rectangle.Width - 4, Rectangle.Height - 4);
                pen.Width = 1.0f;
                g.DrawEllipse(pen, Rectangle.X, Rectangle.Y, Rectangle.Width, Rectangle.Height);
            }

            // Called last, so a subclass marker lands over the fill and ring.
            DrawMarker(g);

        }

        protected virtual void DrawMarker(Graphics g)
        {

        }

        public override ValidationResult ValidateNode()
        {
            ValidationResult result = new ValidationResult(this);
            // Only inputs are checked: none gives one error naming the node, and any positive
            // count passes.
            int inputCount = GetInputConnections().Count;
            if (inputCount == 0)
                result.AddError(string.Format(Resources.EndEventRequiresInputConnection, this.Name));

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
                // Reloaded from Resources when unset or when the cached bitmap's pixel format
                // reads 0, the Undefined value.
                if (EndEvent._largeThumbnail == null || EndEvent._largeThumbnail.PixelFormat == 0) EndEvent._largeThumbnail = Resources.EndEventLarge;
                return EndEvent._largeThumbnail;
            }
        }

        public override Bitmap StepThumbnail
        {
            get
            {
                if (EndEvent._smallThumbnail == null || EndEvent._smallThumbnail.PixelFormat == 0) EndEvent._smallThumbnail = Resources.EndEventSmall;
                return EndEvent._smallThumbnail;
            }
        }

        public override string ShapeDescription
        {
            get { return Resources.EndEventDescription; }
        }

        public override string ShapeName
        {
            get { return Resources.EndEvent; }
        }

        public override string ShapeCategory
        {
            get { return Resources.Events; }
        }
    }
}
