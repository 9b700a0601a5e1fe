/*
 * Shared base for BPM form panels, with helpers that register the "Header" group (order -1) and
 * the "General" group (order 0). Further helpers add id, description, container, package-id and
 * button properties into those groups at a caller-given tab order. Callers add the groups before
 * putting properties in them. Derived panels supply the header property name, icon and module
 * through overrides.
 */
namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
	using System;
	using System.Collections.Generic;
	using Fennorix.BPM.Mvc.Models.CustomProperties;
	using Fennorix.BPM.Mvc.Site.ViewModels.Panels;
	using Qframework.Common;
	using Qframework.Web.Mvc;
	using Qframework.Web.Mvc.Models;
	using Qframework.Web.Mvc.Models.CustomProperties;
	using Qframework.Web.Mvc.Properties;

	public abstract partial class BPMPanel : SimpleFormModel
	{
		protected const string GeneralGroupName = "General";
		protected const string HeaderGroupName = "Header";

		/// <summary>
		/// Resolves to the same "General" name, so text placed under this id lands in the General
		/// group.
		/// </summary>
		protected string TextGroupIdName => GeneralGroupName;

		protected void AddHeaderGroupName()
		{
			this.Groups.Add("Header", new FormGroupModel(-1, "Header", string.Empty));
		}

		protected virtual void AddGeneralGroupName(string description = null, bool isCollapsible = true)
		{
			this.Groups.Add("General", new FormGroupModel(0, "General", description) { ShowInRightPanel = true, IsCollapsible = isCollapsible });
		}

		/// <summary>
		/// The header row is a property named by HeaderPropertyName whose value is the given name.
		/// Without padding it gets the "twelve columns" sizing class, otherwise "column".
		/// </summary>
		protected virtual void AddHeaderProperty(string name, ItemScope scope = ItemScope.All, bool withoutPadding = false)
		{
			var headerProperty = BPMPropertiesHelper.CreateProperty(this.HeaderPropertyName, string.Empty, "Header", 0, scope, name, string.Empty);
			headerProperty.HtmlAttributes = new Dictionary<string, object>
			{
				{
					"sizingClass",
					withoutPadding ? "twelve columns" : "column"
				}
			};

			this.Properties.Add(headerProperty);
		}

		/// <summary>
		/// The id is shown view-only as its string form, so it is displayed but not edited.
		/// </summary>
		protected void AddIdProperty(Guid id, int tabOrder)
		{
			this.Properties.Add(BPMPropertiesHelper.CreateProperty("Id", Resources.Id, "General", tabOrder, ItemScope.View, id.ToString(), string.Empty));
		}

		protected void AddDescriptionProperty(string description, int tabOrder)
		{
			this.Properties.Add(BPMPropertiesHelper.CreateProperty("Description", Resources.Description + ":", "General", tabOrder, ItemScope.Create, description, string.Empty));
		}

		protected virtual void AddContainerProperty(Guid containerId, int tabOrder)
		{
			this.Properties.Add(BPMPropertiesHelper.CreateProperty("ContainerId", string.Empty, "General", tabOrder, ItemScope.View, containerId.ToString(), string.Empty));
		}

		protected void AddPackageIdProperty(Guid packageId, int tabOrder)
		{
			this.Properties.Add(PropertiesHelper.CreateProperty("PackageId", string.Empty, "General", tabOrder++, ItemScope.View, packageId.ToString(), string.Empty, string.Empty, string.Empty));
		}

		/// <summary>
		/// Each button property holds one command item whose Id equals the property name. Its
		/// sizingClass comes from that name with the first letter lowercased.
		/// </summary>
		protected void AddButton(string name, string resource, int tabOrder)
		{
			var buttonProperty = PropertiesHelper.CreateButtonProperty(name, string.Empty, "General", this.CreateButtonItem(name, resource), tabOrder, ItemScope.Create, string.Empty, string.Empty, KeepActiveButtons.False);
			buttonProperty.HtmlAttributes = new Dictionary<string, object> { { "sizingClass", this.ToSizingClass(name) } };
			this.Properties.Add(buttonProperty);
		}

		private List<CommandButtonItem> CreateButtonItem(string name, string targetResource)
		{
			var buttonItems = new List<CommandButtonItem>();
			buttonItems.Add(new CommandButtonItem { Text = targetResource, Id = name });
			return buttonItems;
		}

		/// <summary>
		/// Lowercases only the first character and keeps the rest, so "TestButton" becomes
		/// "testButton" and "A" becomes "a". A null or empty name gives an empty class.
		/// </summary>
		private string ToSizingClass(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return string.Empty;
			}

			return name[0].ToString().ToLower() + name.Substring(1, name.Length - 1);
		}
	}
}
