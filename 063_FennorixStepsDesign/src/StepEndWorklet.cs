using System;
using System.Drawing;
using Fennorix.Steps.Design.Properties;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;

namespace Fennorix.Steps.Design
{
    /// <summary>The classic StepEndWorklet step; valid once a connection reaches it.</summary>
    [Serializable]
    [FennorixStep("E8A3C5F1-9B4D-4D27-A6E0-5C1F8B2D7A94")]
    public class StepEndWorklet : StepDesignBase
    {
        /// <summary>
        /// Returns an empty result when valid; the error names the step.
        /// </summary>
        public override ValidationResult ValidateNode()
        {
            var result = new ValidationResult(this);
            // Checks incoming connections only; at least one must reach the step, outgoing ones
            // are not checked.
            if (GetInputConnections().Count == 0)
            {
                result.AddError(string.Format(Resources.EndWorkletStepHasNoOutputConnector, Name));
            }

            return result;
        }

        public override Bitmap StepLargeThumbnail => Resources.EndWorkletBig;

        public override Bitmap StepThumbnail => Resources.EndWorklet;

        public override string ShapeDescription => Resources.StepEndWorkletDescription;

        public override string ShapeName => Resources.StepEndWorkletName;

        public override string ShapeCategory => Resources.BasicSteps;
    }
}
