using System;
using System.Drawing;
using Fennorix.Steps.Design.Properties;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;

namespace Fennorix.Steps.Design
{
    /// <summary>A worklet placed as one step; the designer lists one entry per worklet and initializes the step with
    /// the worklet's id.</summary>
    [Serializable]
    [FennorixStep("5B6E2D90-8F1C-4A3B-9E7D-0C2A4F6B8D15")]
    public class StepWorklet : StepDesignBase
    {
        public Guid WorkletId { get; set; }

        /// <summary>
        /// Only a Guid sets the worklet; any other value leaves WorkletId as it was.
        /// </summary>
        public override void Initialize(object initializationInfo)
        {
            if (initializationInfo is Guid workletId) WorkletId = workletId;
        }

        public override ValidationResult ValidateNode()
        {
            var result = new ValidationResult(this);
            // The step needs both an incoming and an outgoing connection; missing either gives a
            // single error.
            if (GetInputConnections().Count == 0 || GetOutputConnections().Count == 0)
            {
                result.AddError(string.Format(Resources.StepWorkletValidationMessage, Name));
            }

            return result;
        }

        public override Bitmap StepThumbnail => Resources.Worklet;

        public override string ShapeDescription => Resources.StepWorkletDescription;

        public override string ShapeName => Resources.StepWorkletText;

        public override string ShapeCategory => Resources.BasicSteps;
    }
}
