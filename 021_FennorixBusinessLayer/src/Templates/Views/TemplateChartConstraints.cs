/*
 * Bundles plain settings for chart templates: whether inherited items count, a package list, an
 * owner, a highlight-only flag, allowed chart types and a scope. Fields have no initializers, so
 * PackageList and ChartTypeRestrictions start null, ChartOwner starts as Guid.Empty and both flags
 * start false.
 */
using System;
using System.Collections.Generic;
using Fennorix.Common;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Templates.Views
{
	public class TemplateChartConstraints
	{
		#region Private Fields

		private bool includeInherited;
		private List<Guid> packageList;
		private Guid chartOwner;
		private bool highlightOnly;
		/// <summary>
		/// An array rather than a list, so its length is fixed once assigned.
		/// </summary>
		private ChartType[] chartTypeRestrictions;
		private ViewScope chartScopeRestriction;

		#endregion

		#region Public Properties

		public bool IncludeInherited
		{
			get { return this.includeInherited; }
			set { this.includeInherited = value; }
		}

		public List<Guid> PackageList
		{
			get { return this.packageList; }
			set { this.packageList = value; }
		}

		public Guid ChartOwner
		{
			get { return this.chartOwner; }
			set { this.chartOwner = value; }
		}

		public bool HighlightOnly
		{
			get { return this.highlightOnly; }
			set { this.highlightOnly = value; }
		}

		public ChartType[] ChartTypeRestrictions
		{
			get { return this.chartTypeRestrictions; }
			set { this.chartTypeRestrictions = value; }
		}

		public ViewScope ChartScopeRestriction
		{
			get { return this.chartScopeRestriction; }
			set { this.chartScopeRestriction = value; }
		}

		#endregion
	}
}
