/*
 * Design-time shape for a timer intermediate event. It creates a
 * TimerIntermediateEventConfiguration, opens its own configuration form, requires a TimeInfo value
 * to pass validation, and draws its marker through the shared StepDesignBase.DrawClock helper.
 * Thumbnails are cached in static fields, and the name, description and category text come from
 * resources.
 */
using System;
using System.Drawing;
using Fennorix.Bpmn.Configuration.Events;
using Fennorix.Bpmn.Design.Events.Forms;
using Fennorix.Bpmn.Design.Properties;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.Design;
using Fennorix.Steps.Design.Forms;
using Fennorix.Windows.Controls.GraphDesign.Attributes;

namespace Fennorix.Bpmn.Design.Events
{
    [Serializable]
    [FennorixStep("E6BABA14-45B5-4D76-846E-A4FA4D5994E5")]
    public class TimerIntermediateEvent : IntermediateEvent
    {
        public TimerIntermediateEvent()
            : base(new TimerIntermediateEventConfiguration())
        {
        }

        public override FrmStepBase GetConfigForm()
        {
            return new FrmTimerIntermediateEvent();
        }

        public override ValidationResult ValidateNode()
        {
            var result = base.ValidateNode();
            // The hard cast relies on Configuration still being the timer configuration set in the
            // constructor. A missing TimeInfo adds the not-configured error, formatted with the
            // shape's Name.
            if (((TimerIntermediateEventConfiguration)Configuration).TimeInfo == null)
                result.AddError(string.Format(Resources.EventNotConfigured, Name));
            return result;
        }

        protected override void DrawMarker(Graphics g)
        {
            var center = new PointF(Rectangle.X + Rectangle.Width/2f, Rectangle.Y + Rectangle.Height/2f);
            // The smaller side of Rectangle is passed as the radius argument, so a 40 by 30
            // rectangle gives 30; DrawClock decides how that value is used.
            float radius = Math.Min(Rectangle.Width, Rectangle.Height);
            StepDesignBase.DrawClock(g, center, radius, MarkerColor);
        }

        /// <summary>
        /// Cached across all instances and reloaded when it is null or its PixelFormat reads as
        /// zero.
        /// </summary>
        private static Bitmap _largeThumbnail;

        public override Bitmap StepLargeThumbnail
        {
            get
            {
                if (_largeThumbnail == null || _largeThumbnail.PixelFormat == 0)
                {
                    _largeThumbnail = Resources.TimerIntermediateEventLarge;
                }
                return _largeThumbnail;
            }
        }

        private static Bitmap _smallThumbnail;

        public override Bitmap StepThumbnail
        {
            get
            {
                if (_smallThumbnail == null || _smallThumbnail.PixelFormat == 0)
                {
                    _smallThumbnail = Resources.TimerIntermediateEventSmall;
                }
                return _smallThumbnail;
            }
        }

        public override string ShapeDescription
        {
            get { return Resources.TimerIntermediateEventDescription; }
        }

        public override string ShapeName
        {
            get { return Resources.TimerIntermediateEvent; }
        }

        /// <summary>
        /// Files this shape under the category string held in Resources.Events.
        /// </summary>
        public override string ShapeCategory { get { return Resources.Events; } }
    }
}
