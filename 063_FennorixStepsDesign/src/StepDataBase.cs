/*
 * Defines a non-interactive data step for the graph designer. It supplies resource-based name,
 * description, category and thumbnails, and opens a new configuration form on request. Validation
 * reports an error unless the step is wired on both its north and south connectors.
 */
using System;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.Design.Forms;
using Fennorix.Steps.Design.Properties;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Fennorix.Steps.Design
{
    [Serializable, FennorixStep("B8B6B3B9-0918-4023-A201-3B99248681BF")]
	public class StepDataBase : StepDesignBase
    {
        /// <summary>
        /// Both bitmaps are static, so every instance shares them, and each is loaded lazily by its
        /// getter.
        /// </summary>
        private static Bitmap _largeThumbnail;
        private static Bitmap _smallThumbnail;

        public override ValidationResult ValidateNode()
        {
            ValidationResult valRes = new ValidationResult(this);
            // Both sides must be connected, so a step with a north link but no south link gets one
            // error that carries its name.
            if (Connectors.GetConnector(ConnectorLocation.North).Connections.Count == 0 ||
                Connectors.GetConnector(ConnectorLocation.South).Connections.Count == 0)
            {

                valRes.AddError(string.Format(Resources.StepValidationMessage, Name));
            }
            return valRes;
        }

        public override Bitmap StepLargeThumbnail
        {
            get
            {
                // A cached bitmap whose pixel format reads as Undefined is treated as unusable and
                // is reloaded from resources.
                if (_largeThumbnail == null || _largeThumbnail.PixelFormat == PixelFormat.Undefined)
                {
                    _largeThumbnail = Resources.DataStepBig;
                }
                return _largeThumbnail;
            }
        }

        public override Bitmap StepThumbnail
        {
            get
            {
                if (_smallThumbnail == null || _smallThumbnail.PixelFormat == PixelFormat.Undefined)
                {
                    _smallThumbnail = Resources.DataStep;
                }
                return _smallThumbnail;
            }
        }

        public override string ShapeDescription  => Resources.DataStepDescription;

        public override string ShapeName => Resources.DataStepText;

        public override string ShapeCategory => Resources.NonInteractiveSteps;

        public override FrmStepBase GetConfigForm()
        {
            // Each call creates a new form instance.
            return new FrmStepDataBase();
        }

        protected override bool IncludeFlowStatusProperties()
        {
            return false;
        }
    }    
}
