using System;
using System.Drawing;
using Fennorix.Steps.Design.Properties;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;

namespace Fennorix.Steps.Design
{
    /// <summary>The classic StepInitialWorklet step; valid once a connection leaves it.</summary>
    [Serializable]
    [FennorixStep("7D2B9E41-3C6A-4F05-B8E2-1A4C7F9D3E60")]
    public class StepInitialWorklet : StepDesignBase
    {
        /// <summary>
        /// Returns an empty result when valid; the error names the step.
        /// </summary>
        public override ValidationResult ValidateNode()
        {
            var result = new ValidationResult(this);
            // Same check and message as the initial step: at least one outgoing connection,
            // incoming ones ignored.
            if (GetOutputConnections().Count == 0)
            {
                result.AddError(string.Format(Resources.InitialStepValidationMessage, Name));
            }

            return result;
        }

        public override Bitmap StepLargeThumbnail => Resources.StartWorkletBig;

        public override Bitmap StepThumbnail => Resources.StartWorklet;

        public override string ShapeDescription => Resources.StepInitialWorkletDescription;

        public override string ShapeName => Resources.StepInitialWorkletName;

        public override string ShapeCategory => Resources.BasicSteps;
    }
}
