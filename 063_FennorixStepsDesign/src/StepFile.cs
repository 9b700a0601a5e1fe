/*
 * Describes the file step for the graph designer, with its icons, name, description and category
 * all read from resources. It reports an error when it is not linked into the flow and builds its
 * configuration form on request.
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
	[FennorixStep("385145E0-050A-4b67-BFAB-D5CF223B2DAE")]
	public class StepFile : StepDesignBase
	{
		/// <summary>
		/// Static, so every StepFile shares one copy, and it is left out when a step is serialized.
		/// </summary>
		private static Bitmap _largeThumbnail;

		private static Bitmap _smallThumbnail;

		public override ValidationResult ValidateNode()
		{
			ValidationResult validationResult = new ValidationResult(this);
			// The step is valid only when it has at least one incoming and one outgoing link,
			// whichever connectors carry them; a missing one adds one error.
			if (GetInputConnections().Count == 0 || GetOutputConnections().Count == 0)
			{
				// The step's name fills the message's format placeholder, so the error names the
				// node that failed.
				validationResult.AddError(string.Format(Resources.StepValidationMessage, base.Name));
			}
			return validationResult;
		}

		public override Bitmap StepLargeThumbnail
		{
			get
			{
                // A missing bitmap, or one whose pixel format reads as zero (Undefined), is
                // treated as unusable and fetched again from resources.
                if (_largeThumbnail == null || (int)_largeThumbnail.PixelFormat == 0)
				{
                    _largeThumbnail = Resources.StepFileBig;
				}
                return _largeThumbnail;
			}
		}

		public override Bitmap StepThumbnail
		{
			get
			{
                if (_smallThumbnail == null || (int)_smallThumbnail.PixelFormat == 0)
				{
                    _smallThumbnail = Resources.StepFile;
				}
                return _smallThumbnail;
			}
		}

		public override string ShapeDescription
		{
			get
			{
				return Resources.StepFileDescription;
			}
		}

		public override string ShapeName
		{
			get
			{
				return Resources.StepFileText;
			}
		}

		public override string ShapeCategory
		{
			get
			{
				return Resources.NonInteractiveSteps;
			}
		}

		public override FrmStepBase GetConfigForm()
		{
			return new FrmStepFile();
		}

		/// <summary>
		/// Returning false opts this step out of the flow status properties, while the fork step
		/// keeps the base behavior.
		/// </summary>
		protected override bool IncludeFlowStatusProperties()
		{
			return false;
		}
	}
}
