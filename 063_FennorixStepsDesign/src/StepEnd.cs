using System;
using System.Drawing;
using Fennorix.Steps.Design.Properties;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;

namespace Fennorix.Steps.Design
{
    /// <summary>The classic EndStep step; valid once a connection reaches it.</summary>
    [Serializable]
    [FennorixStep("C4F0D7A9-5B2E-4E18-8A3D-6F9B1C2E4D57")]
    public class StepEnd : StepDesignBase
    {
        /// <summary>
        /// Returns an empty result when valid; the error names the step.
        /// </summary>
        public override ValidationResult ValidateNode()
        {
            var result = new ValidationResult(this);
            // An end step needs at least one incoming connection; outgoing ones are not checked.
            if (GetInputConnections().Count == 0)
            {
                result.AddError(string.Format(Resources.EndStepValidationMessage, Name));
            }

            return result;
        }

        public override Bitmap StepLargeThumbnail => Resources.EndStepBig;

        public override Bitmap StepThumbnail => Resources.EndStep;

        public override string ShapeDescription => Resources.EndStepDescription;

        public override string ShapeName => Resources.EndStepText;

        public override string ShapeCategory => Resources.BasicSteps;
    }
}
