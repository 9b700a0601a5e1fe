/*
 * Design-time shape for an intermediate event that waits for a signal. It supplies its own
 * configuration object and editing form, draws an outlined triangle marker at the centre of the
 * shape, and validates where the signal comes from. Validation and id remapping both read the
 * CatchSignalIntermediateEventConfiguration held by the base class. Its WaitForTemplateStepId
 * points at another shape in the graph unless WaitForExternalSignal is set.
 */
using System;
using System.Drawing;
using Fennorix.Bpmn.Configuration.Events;
using Fennorix.Bpmn.Design.Events.Forms;
using Fennorix.Bpmn.Design.Properties;
using Qframework.Common;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.Design;
using Fennorix.Steps.Design.Forms;
using Fennorix.Windows.Controls.GraphDesign.Attributes;

namespace Fennorix.Bpmn.Design.Events
{
    [Serializable]
    [FennorixStep("014046D5-775E-413E-943B-29145835E6FA")]
    public class CatchSignalIntermediateEvent : IntermediateEvent
    {
        /// <summary>
        /// Each instance gets its own new configuration object, which ValidateNode and
        /// ChangeStepConfigurationIds later cast back to this type.
        /// </summary>
        public CatchSignalIntermediateEvent()
            : base(new CatchSignalIntermediateEventConfiguration())
        {
        }

        public override FrmStepBase GetConfigForm()
        {
            return new FrmCatchSignalIntermediateEvent();
        }

        protected override void DrawMarker(Graphics g)
        {
            const float angle = (float) (Math.PI/6.0);
            // r is the smaller of Height and Width, scaled by 4/7 and reduced by 2. For a 35 by 35
            // shape r = 20 - 2 = 18, so the apex sits 9 above the centre of Rectangle and the base
            // corners sit about 7.8 to either side and 5.2 below it (cos and tan of 30 degrees).
            var r = Math.Min(Height, Width) * (4f / 7f) - 2;
            using (Pen p = new Pen(MarkerColor,2))
                g.DrawPolygon(p,
                              new[]
                                  {
                                      new PointF(Rectangle.X + Rectangle.Width / 2f, Rectangle.Y + Rectangle.Height / 2f - r / 2f),
                                      new PointF((float)(Rectangle.X + Rectangle.Width / 2f + r / 2 * Math.Cos(angle)), (float)(Rectangle.Y + Rectangle.Height / 2f + r / 2 * Math.Tan(angle))),
                                      new PointF((float)(Rectangle.X + Rectangle.Width / 2f - r / 2 * Math.Cos(angle)), (float)(Rectangle.Y + Rectangle.Height / 2f + r / 2 * Math.Tan(angle)))
                                  });
        }

        public override ValidationResult ValidateNode()
        {
            var result = base.ValidateNode();
            var config = Configuration as CatchSignalIntermediateEventConfiguration;
            // The source checks run only when the event does not wait for an external signal. An
            // empty step id gives the not-configured error, and an id that matches no shape in
            // GraphControl.Abstract.Shapes gives the invalid-signal error. With no GraphControl
            // attached, the existence check is skipped.
            if (config.WaitForExternalSignal == false)
            {
                if (config.WaitForTemplateStepId == Guid.Empty)
                    result.AddError(string.Format(Resources.EventNotConfigured, Name));
                else if (GraphControl != null && !GraphControl.Abstract.Shapes.Exists(s => s.Id ==config.WaitForTemplateStepId))
                    result.AddError(string.Format(Resources.CatchEventInvalidSignal, Name));
            }
            return result;
        }

        /// <summary>
        /// Shared by all instances. StepLargeThumbnail reloads it from resources when it is null or
        /// its PixelFormat reads as zero.
        /// </summary>
        private static Bitmap _largeThumbnail;

        public override Bitmap StepLargeThumbnail
        {
            get
            {
                if (_largeThumbnail == null || _largeThumbnail.PixelFormat == 0)
                {
                    _largeThumbnail = Resources.CatchSignalIntermediateEventLarge;
                }
                return _largeThumbnail;
            }
        }

        /// <summary>
        /// Static cache shared by every instance, reloaded by StepThumbnail under the same null or
        /// zero-PixelFormat test.
        /// </summary>
        private static Bitmap _smallThumbnail;

        public override Bitmap StepThumbnail
        {
            get
            {
                if (_smallThumbnail == null || _smallThumbnail.PixelFormat == 0)
                {
                    _smallThumbnail = Resources.CatchSignalIntermediateEventSmall;
                }
                return _smallThumbnail;
            }
        }

        public override string ShapeDescription
        {
            get { return Resources.CatchSignalIntermediateEventDescription; }
        }

        public override string ShapeName
        {
            get { return Resources.CatchSignalIntermediateEvent; }
        }

        /// <summary>
        /// Replaces the referenced step id with the id that guidCopyManager.GetCopiedId returns for
        /// it, so the reference follows the id mapping that the manager keeps.
        /// </summary>
        public override void ChangeStepConfigurationIds(GuidCopyManager guidCopyManager)
        {
            var config = Configuration as CatchSignalIntermediateEventConfiguration;
            config.WaitForTemplateStepId = guidCopyManager.GetCopiedId(config.WaitForTemplateStepId);
        }
    }
}
