/*
 * Builds the property panel for a list data source. The constructor turns the model's key/value
 * items into rows of an editable, reorderable "Items" table and adds an "IsDecimal" checkbox
 * seeded from the caller's flag. Private helpers supply the table's columns and row actions.
 * SetReadOnlyMode later swaps both for non-editable columns and an empty action map, so it depends
 * on the constructor having added "Items" first.
 */
using System.Collections.Generic;
using System.Linq;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.BPM.Mvc.Site.ViewModels.Panels;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
	public class ListDataSourcePropertiesPanel : DataSourcePropertiesPanel
	{
		#region Constructors

		public ListDataSourcePropertiesPanel(ListDataSourceConfigModel listDataSourceConfigModel, bool isDecimal = false)
		{
			PanelType = PanelType.TwoColumns;
			AddHeaderGroupName();
			AddGeneralGroupName(Resources.General, false);
			AllowSave = true;
			AllowCollapse = true;

			AddHeaderProperty(Resources.ListConfiguration, ItemScope.Instance, false);
			var i = 0;
			// The counter sets display order: the post-increments give 0 to "Items" and 1 to
			// "IsDecimal".
			var items = PropertiesHelper.CreateTableProperty("Items", "", "General", i++, ItemScope.Design);
			// Rows are identified by their "Key" value (UniqueId below), so keys are checked for
			// uniqueness when an edited row is saved.
			items.CheckUniqueIdOnEditableSave = true;
			items.ClickToSelect = true;
			items.Columns = GetListColumns();
			items.CustomActions = GetListCustomActions();
			items.CustomOrderTable = true;
			// Throws if the model's Items list is null; an empty list gives an empty table.
			items.DataList = GetListItemsTable(listDataSourceConfigModel.Items);
			items.EnableDoubleClickForDefaultAction = false;
			items.UniqueId = "Key";
			items.ShowCheckBoxInHeader = true;
			items.ShowSearch = false;
			items.TabGoesToNextEditable = true;
			Properties.Add(items);

			var decimalProperty = PropertiesHelper.CreateBooleanProperty("IsDecimal", string.Empty, "General", i++, ItemScope.Template, isDecimal);
			// bool.ToString yields "True" or "False", so the default holds the same flag as text.
			decimalProperty.DefaultValue = isDecimal.ToString();
			Properties.Add(decimalProperty);
		}

		#endregion Constructors

		#region Properties

		public override string ModuleName => "listPropertyItem";

		public override string HeaderPropertyName => "Name";

		public override string HeaderIconClass => "fa fa-list";

		protected override DataSourceType DataSourceType => DataSourceType.List;

		#endregion Properties

		#region Methods

		public override void SetReadOnlyMode()
		{
			base.SetReadOnlyMode();
			// The cast works because the constructor always adds a TablePropertyModel named
			// "Items".
			var items = (TablePropertyModel)Properties.Find(p => p.Name == "Items");
			// An empty action map removes Add, MoveUp, MoveDown and Delete, so rows can no longer
			// be changed.
			items.CustomActions = new();
			items.Columns = GetListReadOnlyColumns();
		}

		private List<Dictionary<string, object>> GetListItemsTable(List<ListDataItemModel> items)
		{
			// Each item becomes one row whose "Key" and "Value" entries match the Field names of
			// both column sets.
			return items.Select(l => new Dictionary<string, object>
			{
				{"Key", l.Key},
				{"Value", l.Value}
			}).ToList();
		}

		private List<ColumnModel> GetListColumns()
		{
			// The state column comes before the two editable text columns, and the Key column
			// cannot be switched off.
			return new()
			{
				TablePropertyModel.CreateStateColumn(),
				new()
				{
					Editable = new EditableColumnModelExtension(),
					Field = "Value",
					Formatter = "textFormatter",
					Sortable = false,
					Title = Qframework.Web.Mvc.Properties.Resources.Text
				},
				new()
				{
					Editable = new EditableColumnModelExtension(),
					Field = "Key",
					Formatter = "textFormatter",
					Searchable = false,
					Sortable = false,
					Switchable = false,
					Title = Resources.Key
				}
			};
		}

		private List<ColumnModel> GetListReadOnlyColumns()
		{
			// These are the same fields as the editable set, without the state column or editors.
			return new()
			{
				new()
				{
					Field = "Value",
					Formatter = "textFormatter",
					Sortable = false,
					Title = Qframework.Web.Mvc.Properties.Resources.Text
				},
				new()
				{
					Field = "Key",
					Formatter = "textFormatter",
					Searchable = false,
					Sortable = false,
					Title = Resources.Key
				}
			};
		}

		private Dictionary<string, Dictionary<string, ItemActionModel>> GetListCustomActions()
		{
			// Only Add sits under "Header", where it is not limited to one selected row and is
			// always kept. The move actions and the delete action are keyed by their own names.
			var actions = new Dictionary<string, Dictionary<string, ItemActionModel>>
			{
				{
					"Header", new()
					{
						{"Add", new() {AppliesToOnlyOne = false, Description = Resources.Add, IconClass = "fal fa-plus", KeepAlways = true, Name = "Add", @type = ItemActionType.Header}}
					}
				},
				{"MoveUp", TablePropertyModel.MoveUpAction(Fennorix.BPM.Mvc.Properties.Resources.MoveUp)},
				{"MoveDown", TablePropertyModel.MoveDownAction(Fennorix.BPM.Mvc.Properties.Resources.MoveDown)}
			};
			actions.Add("Delete", TablePropertyModel.DeleteAction(Resources.Delete));
			return actions;
		}

		#endregion Methods
	}
}
