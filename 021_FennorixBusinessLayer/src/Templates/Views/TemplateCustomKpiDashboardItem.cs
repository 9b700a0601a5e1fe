/*
 * Adds to the base dashboard item a Guid naming a KPI and an IsPersonal flag. Both default to
 * Guid.Empty and false when unset.
 */
using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Templates.Views
{
	public class TemplateCustomKpiDashboardItem : TemplateCustomDashboardItem
	{
		#region Private Fields

		private Guid kpiId;
		private bool isPersonal;

		#endregion

		#region Public Properties

		public Guid KpiId
		{
			get { return this.kpiId; }
			set { this.kpiId = value; }
		}

		public bool IsPersonal
		{
			get { return this.isPersonal; }
			set { this.isPersonal = value; }
		}

		#endregion
	}
}
