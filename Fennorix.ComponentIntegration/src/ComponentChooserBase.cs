using System;
using System.Collections;
using System.Windows.Forms;
using Fennorix.ComponentIntegration.Interfaces;
using Qframework.Common;

namespace Fennorix.ComponentIntegration
{
	/// <summary>
	/// The panel where the designer chooses or configures one kind of integration component. It
	/// reports whether its choice is complete through ValidityChanged, and may confirm the
	/// hosting dialog itself through Confirmed.
	/// </summary>
	public abstract class ComponentChooserBase : UserControl
	{
		public event EventHandler<EventArgs<bool>> ValidityChanged;

		public event EventHandler Confirmed;

		/// <summary>
		/// The template parameters of the package being designed, from which an existing connection
		/// can be picked.
		/// </summary>
		public IList TemplateParameters { get; set; } = new ArrayList();

		/// <summary>
		/// The last validity reported through OnValidityChanged.
		/// </summary>
		public bool Valid { get; private set; }

		public abstract string ComponentTypeName { get; }

		/// <summary>
		/// The component built from the current choice, or null while the choice is not valid.
		/// </summary>
		public abstract IIntegrationComponent GetComponent();

		/// <summary>
		/// Checked when the dialog is confirmed; returning false keeps the dialog open.
		/// </summary>
		public virtual bool ValidateBeforeConfirm()
		{
			return Valid;
		}

		protected void OnValidityChanged(bool valid)
		{
			Valid = valid;
			ValidityChanged?.Invoke(this, new EventArgs<bool>(valid));
		}

		protected void OnConfirmed()
		{
			Confirmed?.Invoke(this, EventArgs.Empty);
		}
	}
}
