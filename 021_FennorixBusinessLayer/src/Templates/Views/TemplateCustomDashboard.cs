/*
 * Describes a custom dashboard: identity, name, description, layout, two flags, container and
 * member ids, its permission entries and its placed items. Properties store values as given, with
 * no checks. Only Permissions and TemplateCustomDashboardItems carry XmlIgnore. XML output
 * therefore holds the scalar settings, while the two lists must be persisted or restored some
 * other way.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Templates.Views
{
	public class TemplateCustomDashboard
	{
		#region Private Fields

		private Guid id;
		private string name;
		private string description;
		private CustomDashboardLayout layout;
		private bool restrictPermissions;
		private bool isHighlight;
		private Guid containerId;
		private Guid memberId;

		private List<TemplateCustomDashboardPermission> permissions;
		/// <summary>
		/// Typed to the base item class, so the list can hold chart, KPI and view items together.
		/// These can be told apart by runtime type or by ItemType.
		/// </summary>
		private List<TemplateCustomDashboardItem> templateCustomDashboardItems;
		#endregion

		#region Public Properties

		public Guid Id
		{
			get { return this.id; }
			set { this.id = value; }
		}

		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		public string Description
		{
			get { return this.description; }
			set { this.description = value; }
		}

		public CustomDashboardLayout Layout
		{
			get { return this.layout; }
			set { this.layout = value; }
		}

		public bool RestrictPermissions
		{
			get { return this.restrictPermissions; }
			set { this.restrictPermissions = value; }
		}

		public bool IsHighlight
		{
			get { return this.isHighlight; }
			set { this.isHighlight = value; }
		}

		public Guid ContainerId
		{
			get { return this.containerId; }
			set { this.containerId = value; }
		}

		public Guid MemberId
		{
			get { return this.memberId; }
			set { this.memberId = value; }
		}

		[XmlIgnore]
		public List<TemplateCustomDashboardPermission> Permissions
		{
			get { return this.permissions; }
			set { this.permissions = value; }
		}

		[XmlIgnore]
		public List<TemplateCustomDashboardItem> TemplateCustomDashboardItems
		{
			get { return this.templateCustomDashboardItems; }
			set { this.templateCustomDashboardItems = value; }
		}

		#endregion
	}
}
