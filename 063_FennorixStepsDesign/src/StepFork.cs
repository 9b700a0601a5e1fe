/*
 * Describes the fork step for the graph designer, listed under the basic steps. Its icons, name
 * and description come from resources, and it reports an error when it lacks an incoming or
 * outgoing link. It also creates its configuration form on request. Both thumbnails live in static
 * fields, so all forks share one loaded copy per size, fetched on first use and fetched again when
 * unusable. Unlike the file step, it does not override the flow status property switch.
 */
using System;
using System.Drawing;
using Fennorix.Steps.Design.Forms;
using Fennorix.Steps.Design.Properties;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;

namespace Fennorix.Steps.Design
{
    [Serializable]
    [FennorixStep("AA6F0C6F-AE83-4719-A54B-933B2DFFB62D")]
    public class StepFork : StepDesignBase
    {
        /// <summary>
        /// Shared across all fork instances and, being static, left out when a step is serialized.
        /// </summary>
        private static Bitmap _largeThumbnail;

        private static Bitmap _smallThumbnail;

        public override ValidationResult ValidateNode()
        {
            ValidationResult validationResult = new ValidationResult(this);
            // Lacking an incoming or an outgoing link is an error; each validation call builds a
            // fresh result, so errors do not pile up across calls.
            if (GetInputConnections().Count == 0 || GetOutputConnections().Count == 0)
            {
                validationResult.AddError(string.Format(Resources.StepValidationMessage, base.Name));
            }
            return validationResult;
        }

        public override Bitmap StepLargeThumbnail
        {
            get
            {
                if (_largeThumbnail == null || (int)_largeThumbnail.PixelFormat == 0)
                {
                    _largeThumbnail = Resources.ForkStepBig;
                }
                return _largeThumbnail;
            }
        }

        public override Bitmap StepThumbnail
        {
            get
            {
                // Reloaded when never set or when its pixel format reads as zero (Undefined), the
                // same rule as the large thumbnail.
                if (_smallThumbnail == null || (int)_smallThumbnail.PixelFormat == 0)
                {
                    _smallThumbnail = Resources.ForkStep;
                }
                return _smallThumbnail;
            }
        }

        public override string ShapeDescription
        {
            get
            {
                return Resources.StepForkDescription;
            }
        }

        public override string ShapeName
        {
            get
            {
                return Resources.StepForkText;
            }
        }

        public override string ShapeCategory
        {
            get
            {
                return Resources.BasicSteps;
            }
        }

        public override FrmStepBase GetConfigForm()
        {
            // Each call builds a new form instance rather than reusing an earlier one.
            return new FrmStepFork();
        }
    }
}
