/*
 * Builds the editable panel for one extended property: its name, key, label, data-type combo and
 * an ordered, editable table of list items. The constructor adds these properties in a fixed
 * order, numbering them with a running counter. It fills the combo from GetExtendedDataTypes and
 * gets the table's toolbar and columns from CreateItemActions and CreateItemTableColumns. Table
 * rows are filled only when the model is a ListPropertyModel. SetReadOnlyMode depends on the
 * constructor having added the table under the name "DataList": it finds that property by name and
 * replaces its actions and columns with read-only ones.
 */
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.SAM.Mvc.Helpers;
using Fennorix.SAM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using ListItemModel = Fennorix.BusinessLayer.Models.Configuration.ListItemModel;
using ListPropertyModel = Fennorix.BusinessLayer.Models.Configuration.ListPropertyModel;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    public class ExtendedPropertyPanel : SAMPanel
    {
        public ExtendedPropertyPanel(ExtendedPropertyModel extendedProperty, string panelTitle)
        {
            AllowSave = true;

            HeaderPropertyName = "Name";
            PanelType = PanelType.Site;

            AddHeaderGroupName();
            AddGeneralGroupName(string.Empty);

            // Running position for the properties below: each call takes the current value and
            // then increments it, so Key gets 0, Text 1, Type 2 and DataList 3.
            int assamblyIncrement = 0;

            AddNameProperty(panelTitle, ItemScope.None);

            // A null key or label becomes an empty string, so the field value is never null.
            Properties.Add(PropertiesHelper.CreateProperty("Key", Qframework.Web.Mvc.Properties.Resources.Key + ":", null, assamblyIncrement++, ItemScope.Group, extendedProperty.Key ?? string.Empty));
            Properties.Add(PropertiesHelper.CreateProperty("Text", Resources.Label + ":", null, assamblyIncrement++, ItemScope.Group, extendedProperty.Text ?? string.Empty));

            // The selected combo value is the enum's ToString, the same form GetExtendedDataTypes
            // uses for every item's Value, so a List-typed property preselects the item whose
            // Value is "List".
            Qframework.Common.ExtendedPropertyDataType dataType = extendedProperty.Type;
            List<SelectListItem> comboPropertyValues = GetExtendedDataTypes();
            Properties.Add(PropertiesHelper.CreateComboBoxProperty("Type", Fennorix.Common.Properties.Resources.Type + ":", null, comboPropertyValues, assamblyIncrement++, ItemScope.Panel, false, dataType.ToString()));

            // The table starts with no rows (null data list); rows are set further down only for
            // list-typed properties.
            var tableProperty = SAMPropertiesHelper.CreateTableProperty("DataList", Resources.ItemList + ":", null, assamblyIncrement++,
                    ItemScope.Group, CreateItemActions(), CreateItemTableColumns(),  null);
            tableProperty.CheckUniqueIdOnEditableSave = true;
            tableProperty.CustomOrderTable = true;
            tableProperty.ClickToSelect = true;
            tableProperty.EnableDoubleClickForDefaultAction = false;
            tableProperty.ShowCheckBoxInHeader = true;
            tableProperty.TabGoesToNextEditable = true;
            // Rows are identified by their "Key" field, which matches the Key column's Field and
            // the "Key" entry that CreateDataList writes for each row.
            tableProperty.UniqueId = "Key";
            // For a model that is not a ListPropertyModel the cast yields null and DataList stays
            // unset, so the table shows no rows.
            var listedExtendedProperty = extendedProperty as ListPropertyModel;
            if (listedExtendedProperty != null)
            {
                tableProperty.DataList = CreateDataList(listedExtendedProperty.ListItems);
            }

            // The table is added last, after it is fully configured.
            Properties.Add(tableProperty);
        }

        public override string ModuleName
        {
            get
            {
                return "GroupExtension";
            }
        }

        /// <summary>
        /// Returns the six type choices in a fixed order: String, Number, DateTime, Bool,
        /// SecurityMember, List. Each Value is the enum's ToString, so it can be compared with the
        /// constructor's selected value.
        /// </summary>
        private List<SelectListItem> GetExtendedDataTypes()
        {
            // The first entry's value is the enum's default (its zero value), shown under the
            // String label; the variable is then reassigned before each following item.
            Qframework.Common.ExtendedPropertyDataType comboPropertyValue = default(Qframework.Common.ExtendedPropertyDataType);
            List<SelectListItem> values = new List<SelectListItem>();
            values.Add(new SelectListItem() { Text = Qframework.Common.Properties.Resources.String, Value = comboPropertyValue.ToString() });
            comboPropertyValue = ExtendedPropertyDataType.Number;
            values.Add(new SelectListItem() { Text = Qframework.Common.Properties.Resources.Number, Value = comboPropertyValue.ToString() });
            comboPropertyValue = ExtendedPropertyDataType.DateTime;
            values.Add(new SelectListItem() { Text = Qframework.Common.Properties.Resources.DateTime, Value = comboPropertyValue.ToString() });
            comboPropertyValue = ExtendedPropertyDataType.Bool;
            values.Add(new SelectListItem() { Text = Qframework.Common.Properties.Resources.Boolean, Value = comboPropertyValue.ToString() });
            comboPropertyValue = ExtendedPropertyDataType.SecurityMember;
            values.Add(new SelectListItem() { Text = Resources.SecurityMember, Value = comboPropertyValue.ToString() });
            comboPropertyValue = ExtendedPropertyDataType.List;
            values.Add(new SelectListItem() { Text = Resources.ItemList, Value = comboPropertyValue.ToString() });
            return values;
        }

        /// <summary>
        /// Toolbar for the item table. The Actions group holds one Add entry that adds a row and
        /// keeps KeepAlways set. Delete, MoveUp and MoveDown come ready-made from
        /// TablePropertyModel's factory methods, each given its localized label.
        /// </summary>
        private Dictionary<string, Dictionary<string, ItemActionModel>> CreateItemActions()
        {
            return new Dictionary<string, Dictionary<string, ItemActionModel>>
            {
                {
                    ToolbarActions.Actions,
                new Dictionary<string, ItemActionModel>
                {
                    {
                        ToolbarActions.Add,
                    new ItemActionModel
                    {
                        Name = ToolbarActions.Add,
                        IconClass = IconClasses.Add,
                        KeepAlways = true,
                        Type = ItemActionType.AddRow,
                        Description = Qframework.Web.Mvc.Properties.Resources.Add,
                    }
                    },
                }
                },
                { ToolbarActions.Delete, Qframework.Web.Mvc.Models.CustomProperties.TablePropertyModel.DeleteAction(Qframework.Web.Mvc.Properties.Resources.Delete) },
                { ToolbarActions.MoveUp, Qframework.Web.Mvc.Models.CustomProperties.TablePropertyModel.MoveUpAction(Resources.MoveUp) },
                { ToolbarActions.MoveDown, Qframework.Web.Mvc.Models.CustomProperties.TablePropertyModel.MoveDownAction(Resources.MoveDown) }
            };
        }

        /// <summary>
        /// Columns for the editable table: a state column on StatusId first, then editable,
        /// unsortable Text and Key columns whose Fields match the row keys from CreateDataList.
        /// </summary>
        private List<ColumnModel> CreateItemTableColumns()
        {
            return new List<ColumnModel>
            {
                Qframework.Web.Mvc.Models.CustomProperties.TablePropertyModel.CreateStateColumn(ColumnNames.StatusId),
                new ColumnModel
                {
                    Field = "Text",
                    Formatter = "getStringFormatter",
                    Editable = new EditableColumnModelExtension(),
                    Sortable = false,
                    Title = Qframework.Web.Mvc.Properties.Resources.Text
                },
                new ColumnModel
                {
                    Field = "Key",
                    Formatter = "getStringFormatter",
                    Editable = new EditableColumnModelExtension(),
                    Sortable = false,
                    Title = Qframework.Web.Mvc.Properties.Resources.Key
                }
            };
        }

        /// <summary>
        /// Read-only counterpart of CreateItemTableColumns. It has no state column and no Editable
        /// settings, and the Key column is also not searchable.
        /// </summary>
        private List<ColumnModel> GetColumnsTemplate()
        {
            var template = new List<ColumnModel>
            {
                new ColumnModel
                {
                    Field = "Text",
                    Formatter = "getStringFormatter",
                    Sortable = false,
                    Title = Qframework.Web.Mvc.Properties.Resources.Text
                },
                new ColumnModel
                {
                    Field = "Key",
                    Formatter = "getStringFormatter",
                    Searchable = false,
                    Sortable = false,
                    Title = Qframework.Web.Mvc.Properties.Resources.Key
                }
            };
            return template;
        }

        /// <summary>
        /// Turns each list item into one row dictionary keyed "Text" and "Key", keeping the input
        /// order; an empty list gives no rows, and a null list makes Select throw
        /// ArgumentNullException.
        /// </summary>
        private List<Dictionary<string, object>> CreateDataList(List<ListItemModel> listItems)
        {
            return listItems.Select(li => new Dictionary<string, object>
            {
                { "Text", li.Text }, { "Key", li.Key }
            })
                                  .ToList();
        }

        /// <summary>
        /// Call only after construction. Base read-only handling runs first; then the table found
        /// by name loses all toolbar actions and gets the non-editable columns. If no property
        /// named "DataList" exists, Find returns null and the cast line throws.
        /// </summary>
        public override void SetReadOnlyMode()
        {
            base.SetReadOnlyMode();
            var dataListProperty = (TablePropertyModel)Properties.Find(p => p.Name == "DataList");
            dataListProperty.CustomActions = new Dictionary<string, Dictionary<string, ItemActionModel>>();
            dataListProperty.Columns = GetColumnsTemplate();
        }
    }
}
