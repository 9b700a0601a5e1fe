using System;
using System.Drawing;
using Fennorix.Steps.Design.Properties;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;

namespace Fennorix.Steps.Design
{
    /// <summary>The classic InitialStep step; valid once a connection leaves it.</summary>
    [Serializable]
    [FennorixStep("A1E5B8C2-0D3F-4B7A-9C61-2E8F4D0A7B13")]
    public class StepInitial : StepDesignBase
    {
        /// <summary>
        /// Returns an empty result when valid; the error names the step.
        /// </summary>
        public override ValidationResult ValidateNode()
        {
            var result = new ValidationResult(this);
            // An initial step needs at least one outgoing connection; incoming ones are not
            // checked.
            if (GetOutputConnections().Count == 0)
            {
                result.AddError(string.Format(Resources.InitialStepValidationMessage, Name));
            }

            return result;
        }

        public override Bitmap StepLargeThumbnail => Resources.InitialStepBig;

        public override Bitmap StepThumbnail => Resources.InitialStep;

        public override string ShapeDescription => Resources.InitialStepDescription;

        public override string ShapeName => Resources.InitialStepText;

        public override string ShapeCategory => Resources.BasicSteps;
    }
}
