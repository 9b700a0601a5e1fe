/*
 * Builds a data source connection panel with a Configuration group, a TestConnection group and
 * user name and password fields. Depending on AllowUseNetworkCredentials, the credentials are
 * either nested under a triggering checkbox or placed directly in Configuration. The stored
 * password travels in a hidden field while the visible field shows only a protected sign.
 * SetReadOnlyMode later caps every property's scope, including the checkbox's nested fields, at
 * Edit.
 */
namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
	using System.Collections.Generic;
	using Fennorix.BPM.Mvc.Models.ComponentIntegration;
	using Fennorix.BPM.Mvc.Models.CustomProperties;
	using Fennorix.BPM.Mvc.Site.Properties;
	using Fennorix.Common;
	using Qframework.Common;
	using Qframework.Web.Mvc;
	using Qframework.Web.Mvc.Models;
	using Qframework.Web.Mvc.Models.CustomProperties;

	public abstract class ConnectionPropertiesWithCredentialsPanel : DataSourceConnectionPropertiesPanel
	{
		protected const string configurationGroupName = "Configuration";
		protected const string testConnectionGroupName = "TestConnection";
		protected const string useNetworkCredentialsGroupName = "UseNetworkCredentials";

		/// <summary>
		/// ParameterType and AllowUseNetworkCredentials are read while this base constructor runs,
		/// before a derived constructor body. Their overrides should not depend on state that
		/// constructor sets.
		/// </summary>
		public ConnectionPropertiesWithCredentialsPanel(string title, ConnectionPropertiesBaseModel connectionProperties, string testConnectionIcon, bool isReadOnly, PanelType panelType)
			: base(title, isReadOnly, panelType)
		{
			// Tab orders start at 5 and rise by one per property. With network credentials, the
			// fields get 6 to 8, the container 9, the checkbox 10 and the test button 11; without
			// them the button gets 9.
			var counter = 5;
			this.Groups.Add("Configuration", new FormGroupModel(1, "Configuration", Resources.Configuration) { CssClass = "tab-content2", ShowExpanded = true, IsCollapsible = false });
			this.Groups.Add("TestConnection", new FormGroupModel(3, "TestConnection", string.Empty) { ShowBoxHeader = false, ShowExpanded = true });
			this.Properties.Add(
				global::Qframework.Web.Mvc.PropertiesHelper.CreateProperty(
					"TemplateParameterType",
					string.Empty,
					"Configuration",
					counter++,
					ItemScope.View,
					this.ParameterType.ToString(),
					string.Empty,
					string.Empty,
					string.Empty));
			var userName = global::Qframework.Web.Mvc.PropertiesHelper.CreateProperty("UserName", Qframework.Web.Mvc.Properties.Resources.UserName + ":", "ConnectionProp", counter++, ItemScope.Create, connectionProperties.UserName, string.Empty, string.Empty, string.Empty);
			// A null stored password is turned into an empty string for the hidden field.
			var passwordHidden = global::Qframework.Web.Mvc.PropertiesHelper.CreateHiddenProperty("Password", "ConnectionProp", counter++, !string.IsNullOrEmpty(connectionProperties.Password) ? connectionProperties.Password : string.Empty, string.Empty);
			PropertyModel password;
			// In read-only mode the holder is a plain Edit-scope row that always shows the
			// protected sign. When editable it is a password text box starting empty, given the
			// sign only when a password is stored.
			if (isReadOnly)
			{
				password = global::Qframework.Web.Mvc.PropertiesHelper.CreateProperty("PasswordHolder", Qframework.Web.Mvc.Properties.Resources.Password + ":", "ConnectionProp", counter++, ItemScope.Edit, Resources.ProtectedPasswordSign, string.Empty, string.Empty, string.Empty);
			}
			else
			{
				password = global::Qframework.Web.Mvc.PropertiesHelper.CreateStringTextBoxProperty("PasswordHolder", Qframework.Web.Mvc.Properties.Resources.Password + ":", "ConnectionProp", counter++, ItemScope.Create, string.Empty, TextBoxSpecialMode.Password, !string.IsNullOrEmpty(connectionProperties.Password) ? Resources.ProtectedPasswordSign : string.Empty, string.Empty, null, string.Empty, true);
			}

			// The three credential fields start in the "ConnectionProp" group, which exists only
			// inside the container built in this branch.
			if (this.AllowUseNetworkCredentials)
			{
				var useNetworkCredentialsGroups = new Dictionary<string, FormGroupModel> { { "ConnectionProp", new FormGroupModel(0, "ConnectionProp", string.Empty) } };
				var useCredentialsModel = BPMPropertiesHelper.CreatePropertiesContainerProperty("PropertiesContainer", string.Empty, "Configuration", counter++, ItemScope.Create);
				useCredentialsModel.Subcomponents = new List<PropertyModel> { userName, password, passwordHidden };
				useCredentialsModel.Groups = useNetworkCredentialsGroups;
				var checkbox = BPMPropertiesHelper.CreateComplexCheckBoxProperty("ConnectionProp", Resources.UseNetworkCredentials, "Configuration", counter++, ItemScope.Create, enableHtmlFilteringReferencing: false, triggering: true, subComponent: useCredentialsModel);
				// The flag is stored as its string form, "True" or "False".
				checkbox.Value = connectionProperties.UseNetworkCredentials.ToString();

				if (isReadOnly)
				{
					// Keeping the nested fields visible when blocked lets a read-only panel still
					// show the credentials.
					checkbox.HideSubcomponentOnBlock = false;
				}
				else
				{
					checkbox.HideSubcomponentOnBlock = true;
				}

				this.Properties.Add(checkbox);
			}
			else
			{
				// Without the checkbox there is no "ConnectionProp" group, so the fields are moved
				// into Configuration before being added.
				userName.GroupName = "Configuration";
				password.GroupName = "Configuration";
				passwordHidden.GroupName = "Configuration";
				this.Properties.Add(userName);
				this.Properties.Add(password);
				this.Properties.Add(passwordHidden);
			}

			var commandItems = new List<CommandButtonItem> { new CommandButtonItem { Class = testConnectionIcon, Text = string.Empty, Title = Resources.TestConnection, Id = "TestConnection" } };
			this.Properties.Add(global::Qframework.Web.Mvc.PropertiesHelper.CreateButtonProperty("TestConnection", string.Empty, "TestConnection", commandItems, counter++, ItemScope.Create, "test_connection_{0}", "test_connection", KeepActiveButtons.False));
		}

		protected abstract TemplateParameterType ParameterType { get; }

		protected virtual bool AllowUseNetworkCredentials
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Any property whose scope is ordered above Edit is lowered to Edit, and saving is turned
		/// off.
		/// </summary>
		public override void SetReadOnlyMode()
		{
			this.AllowSave = false;
			foreach (var property in this.Properties)
			{
				if (property.Scope > ItemScope.Edit)
				{
					property.Scope = ItemScope.Edit;
				}

				if (property is BPMComplexCheckboxModel)
				{
					var checkbox = property as BPMComplexCheckboxModel;
					// Nested fields are lowered only when the container itself was above Edit. The
					// cast assumes the subcomponent is a BPMPropertiesContainerModel, as the
					// constructor builds it.
					if (checkbox.Subcomponent != null && checkbox.Subcomponent.Scope > ItemScope.Edit)
					{
						checkbox.Subcomponent.Scope = ItemScope.Edit;
						foreach (var item in (checkbox.Subcomponent as BPMPropertiesContainerModel).Subcomponents)
						{
							if (item.Scope > ItemScope.Edit)
							{
								item.Scope = ItemScope.Edit;
							}
						}
					}
				}
			}
		}
	}
}
