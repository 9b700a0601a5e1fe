/*
 * Holds three settings for dashboard templates: whether inherited dashboards count, an owner id
 * and a highlight-only flag. Left unset, they are false, Guid.Empty and false.
 */
using System;

namespace Fennorix.BusinessLayer.Templates.Views
{
	public class TemplateCustomDashboardConstraints
	{
		#region Private Fields

		private bool includeInherited;
		private Guid owner;
		private bool highlightOnly;

		#endregion

		#region Public Properties

		public bool IncludeInherited
		{
			get { return this.includeInherited; }
			set { this.includeInherited = value; }
		}

		public Guid Owner
		{
			get { return this.owner; }
			set { this.owner = value; }
		}

		public bool HighlightOnly
		{
			get { return this.highlightOnly; }
			set { this.highlightOnly = value; }
		}

		#endregion
	}
}
