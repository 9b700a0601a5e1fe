using System.Collections.Generic;
using Newtonsoft.Json;

namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A table property: its columns, its rows (DataList) and the actions offered on them, grouped
    /// by action bar name.
    /// </summary>
    public partial class TablePropertyModel : PropertyModel
    {
        /// <summary>
        /// Default field of the selection checkbox column (see CreateStateColumn).
        /// </summary>
        public const string StateField = "state";

        public TablePropertyModel()
        {
            ExtendedControlType = ExtendedControlType.Table;
        }

        public string UniqueId { get; set; }
        /// <summary>
        /// Starts empty, so it is never null unless a caller assigns null.
        /// </summary>
        public List<ColumnModel> Columns { get; set; } = new List<ColumnModel>();
        public object DataList { get; set; }
        public object Rows { get; set; }
        public Dictionary<string, Dictionary<string, ItemActionModel>> CustomActions { get; set; }
        public string RowAttributes { get; set; }
        public string SortName { get; set; }
        public string SortOrder { get; set; }
        public string DefaultAction { get; set; }
        public string EventForCallingDefaultAction { get; set; }
        public bool EnableDoubleClickForDefaultAction { get; set; }
        public bool ShowPagination { get; set; }
        public bool ShowSearch { get; set; }
        public bool ShowColumns { get; set; }
        /// <summary>
        /// The header checkbox stays on unless it is turned off.
        /// </summary>
        public bool ShowCheckBoxInHeader { get; set; } = true;
        public bool SingleSelect { get; set; }
        public bool MobileResponsive { get; set; }
        public bool IsReadOnly { get; set; }
        public string StatusColumn { get; set; }

        public string GetColumnsJson()
        {
            // Uses Json.NET's default settings, not JsonHelper's: .NET names and no enum
            // converter, unless ColumnModel's own attributes say otherwise.
            return JsonConvert.SerializeObject(Columns);
        }

        /// <summary>
        /// A column kept in the row data but not shown nor offered in the column chooser.
        /// </summary>
        public static ColumnModel CreateHiddenColumnModel(string field)
        {
            return new ColumnModel { Field = field, Visible = false, Switchable = false, Searchable = false };
        }

        /// <summary>
        /// The selection checkbox column.
        /// </summary>
        public static ColumnModel CreateStateColumn(string field = StateField)
        {
            return new ColumnModel { Field = field, Checkbox = true, Switchable = false, Searchable = false };
        }

        public static Dictionary<string, ItemActionModel> DeleteAction(string description)
        {
            // Each action helper returns a one-entry dictionary keyed by the action's Name, ready
            // to go under an action bar name in CustomActions. Positions 80, 81 and 90 keep the
            // move actions together and apart from Delete.
            return new Dictionary<string, ItemActionModel> { { "Delete", new ItemActionModel { Name = "Delete", Description = description, IconClass = "glyphicon-trash", type = ItemActionType.Client, Position = 90 } } };
        }

        public static Dictionary<string, ItemActionModel> MoveUpAction(string description)
        {
            // AppliesToOnlyOne: a move acts on one item at a time.
            return new Dictionary<string, ItemActionModel> { { "MoveUp", new ItemActionModel { Name = "MoveUp", Description = description, IconClass = "glyphicon-arrow-up", type = ItemActionType.Client, AppliesToOnlyOne = true, Position = 80 } } };
        }

        public static Dictionary<string, ItemActionModel> MoveDownAction(string description)
        {
            return new Dictionary<string, ItemActionModel> { { "MoveDown", new ItemActionModel { Name = "MoveDown", Description = description, IconClass = "glyphicon-arrow-down", type = ItemActionType.Client, AppliesToOnlyOne = true, Position = 81 } } };
        }
    }
}
