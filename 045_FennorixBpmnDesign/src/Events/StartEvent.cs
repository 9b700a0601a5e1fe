/*
 * Provides a node that only sends connections: four visible outbound connectors, a hidden inbound
 * connector named _EnterSubProcess, a pale green single-ring circle, and Singleton set to true.
 * Unlike the other event nodes it derives from UserStepBase and has only a parameterless
 * constructor. Validation wants exactly one standard outgoing connection and ignores inputs.
 * Thumbnails are cached in static fields shared by every instance.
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
    [FennorixStep("3FECC993-74D6-47E6-A656-CBB0FFDEE215")]
    public class StartEvent : UserStepBase
    {
        private static Bitmap _largeThumbnail;
        private static Bitmap _smallThumbnail;
        public StartEvent()
            :base(new StartEventConfiguration())
        {
            Connectors.Add(this, ConnectorLocation.Bottom, ConnectorDirection.Out, false);
            Connectors.Add(this, ConnectorLocation.Right, ConnectorDirection.Out, false);
            Connectors.Add(this, ConnectorLocation.Top, ConnectorDirection.Out,false);
            Connectors.Add(this, ConnectorLocation.Left, ConnectorDirection.Out, false);
            // Hidden and placed at no location, so the only visible connectors on this node are
            // the four outbound ones.
            Connector connector = Connectors.Add(this, ConnectorLocation.Undefined, ConnectorDirection.In, false);
            connector.Visible = false;
            connector.Name = "_EnterSubProcess";

            // Set on the base here; with no config constructor, every instance passes through this
            // line.
            Singleton = true;

            NodeColor = Color.FromArgb(220, 255, 192);

            MinSize = new Size(30, 30);
            Width = MinSize.Width;
            Height = MinSize.Height;
        }

        public override FrmStepBase GetConfigForm()
        {
            return new FrmStartEvent();
        }

        public override ValidationResult ValidateNode()
        {
            ValidationResult result = new ValidationResult(this);
            // Zero and too many outputs are exclusive branches, so at most one error is added, and
            // neither message takes the node name. Exactly one output passes.
            int outputCount = GetStandardOutputConnections().Count;
            if (outputCount == 0)
                result.AddError(Resources.StartEventRequiresOutputConnection);
            else if (outputCount > 1)
                result.AddError(Resources.StartEventHasTooManyOutputConnections);

            return result;
        }

        /// <summary>
        /// No DrawMarker hook is called here, unlike the end and intermediate events: just the fill
        /// and a single 2-pixel outline.
        /// </summary>
        protected override void DrawStep(Graphics g)
        {
            using (Brush brush = CreateBackgroundBrush())
            {
                g.FillEllipse(brush, Rectangle.X, Rectangle.Y, Rectangle.Width, Rectangle.Height);
            }
            using (Pen pen = new Pen(MarkerColor, 2.0f))
            {
                g.DrawEllipse(pen, Rectangle.X, Rectangle.Y, Rectangle.Width, Rectangle.Height);
            }

        }

        public override bool ResizeOnTextChange
        {
            get { return false; }
        }

        public override Bitmap StepLargeThumbnail
        {
            get
            {
                // Lazy load: reloaded when unset or when the cached bitmap's pixel format is 0
                // (Undefined).
                if (StartEvent._largeThumbnail == null || StartEvent._largeThumbnail.PixelFormat == 0) StartEvent._largeThumbnail = Resources.StartEventLarge;
                return StartEvent._largeThumbnail;
            }
        }

        public override Bitmap StepThumbnail
        {
            get
            {
                if (StartEvent._smallThumbnail == null || StartEvent._smallThumbnail.PixelFormat == 0) StartEvent._smallThumbnail = Resources.StartEventSmall;
                return StartEvent._smallThumbnail;
            }
        }

        public override string ShapeDescription
        {
            get { return Resources.StartEventDescription; }
        }

        public override string ShapeName
        {
            get { return Resources.StartEvent; }
        }

        public override string ShapeCategory
        {
            get { return Resources.Events; }
        }
    }
}
