/*
 * Defines a serializable design step that flags a validation error unless both its top-left and
 * bottom-right connectors are connected, supplies cached thumbnail bitmaps and resource strings
 * for display, files itself under non-interactive steps and opens its own configuration form.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Drawing.Imaging;

using Fennorix.Steps.Design.Forms;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.Attributes;

#endregion

namespace Fennorix.Steps.Design
{
	[Serializable]
	[FennorixStep("D03C43EE-707B-4e62-A3FC-BA6B4A3522E3")]
	public class StepXml : StepDesignBase
	{
		/// <summary>
		/// Both thumbnails are static, so every instance shares one bitmap of each size.
		/// </summary>
		private static Bitmap _largeThumbnail;
		private static Bitmap _smallThumbnail;

		public override ValidationResult ValidateNode()
		{
			ValidationResult objValidation = new ValidationResult(this);
			/* Validate */
			if (Connectors.GetConnector(ConnectorLocation.TopLeft).Connections.Count == 0
				|| Connectors.GetConnector(ConnectorLocation.BottomRight).Connections.Count == 0)
			{
				objValidation.AddError(
					string.Format(Properties.Resources.StepValidationMessage, Name));
			}

			return objValidation;
		}

		#region Public Properties

		public override  Bitmap StepLargeThumbnail
		{
			get
			{
				// Reloads from resources when unset or when the cached bitmap reports an Undefined
				// pixel format.
				if (_largeThumbnail == null || _largeThumbnail.PixelFormat == PixelFormat.Undefined)
					_largeThumbnail = Properties.Resources.XmlStepBig;
				return _largeThumbnail;
			}
		}

		public override Bitmap StepThumbnail
		{
			get
			{
				if (_smallThumbnail == null || _smallThumbnail.PixelFormat == PixelFormat.Undefined)
					_smallThumbnail = Properties.Resources.XmlStep;
				return _smallThumbnail;
			}
		}

		public override string ShapeDescription
		{
			get { return Properties.Resources.XmlStepDescription; }
		}

		public override string ShapeName
		{
			get { return Properties.Resources.XmlStepText; }
		}

		public override string ShapeCategory
		{
			get { return Properties.Resources.NonInteractiveSteps; }
		}

		public override FrmStepBase GetConfigForm()
		{
			return new FrmStepXml();
		}

		/// <summary>
		/// Answers false, opting this step out of the flow status properties.
		/// </summary>
		protected override bool IncludeFlowStatusProperties()
        {
			return false;
        }

		#endregion Public Properties
	}
}
