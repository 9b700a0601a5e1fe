/*
 * Adds to the base dashboard item the Guid of a view and an IsPersonal flag. Left unset, they read
 * as Guid.Empty and false.
 */
using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Templates.Views
{
	public class TemplateCustomViewDashboardItem : TemplateCustomDashboardItem
	{
		#region Private Fields

		private Guid viewId;
		private bool isPersonal;

		#endregion

		#region Public Properties

		public Guid ViewId
		{
			get { return this.viewId; }
			set { this.viewId = value; }
		}

		public bool IsPersonal
		{
			get { return this.isPersonal; }
			set { this.isPersonal = value; }
		}

		#endregion
	}
}
