/*
 * Adds to the base dashboard item a Guid naming a chart and an IsPersonal flag. Both are plain
 * fields that default to Guid.Empty and false.
 */
using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Templates.Views
{
	public class TemplateCustomChartDashboardItem : TemplateCustomDashboardItem
	{
		#region Private Fields

		private Guid chartId;
		private bool isPersonal;

		#endregion

		#region Public Properties

		public Guid ChartId
		{
			get { return this.chartId; }
			set { this.chartId = value; }
		}

		public bool IsPersonal
		{
			get { return this.isPersonal; }
			set { this.isPersonal = value; }
		}

		#endregion
	}
}
