using System.Collections.Generic;
using System.Web.Mvc;
using Qframework.Common;

namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A text box; SpecialMode picks password, e-mail and the like.
    /// </summary>
    public class TextBoxPropertyModel : SimpleInteractionItemModel
    {
        public TextBoxSpecialMode SpecialMode { get; set; }
        public int MaxLength { get; set; }
        public bool Multiline { get; set; }
        public string RegularExpression { get; set; }
        public string RegularExpressionErrorMessage { get; set; }
    }

    /// <summary>
    /// A property whose value is picked from Items: combo box, check box list or radio buttons.
    /// </summary>
    public class SelectPropertyModel : SimpleInteractionItemModel
    {
        public List<SelectListItem> Items { get; set; } = new List<SelectListItem>();
        public bool AllowMultiple { get; set; }
        public string EmptyListMessage { get; set; }
        public string SelectedItemKey { get; set; }
        public string ContainerCssClasses { get; set; }
    }

    /// <summary>
    /// A selector whose options the client loads and may filter, sort and extend.
    /// </summary>
    public class GenericSelectorPropertyModel : SelectPropertyModel
    {
        public string KeysLabel { get; set; }
        public bool EnableSorting { get; set; }
        public bool AllowEmptyValues { get; set; }
        public bool MustReload { get; set; }
        public string CustomClass { get; set; }
    }

    /// <summary>
    /// A combo box whose options come from a client module action when it opens.
    /// </summary>
    public class DynamicComboBoxModel : SimpleInteractionItemModel
    {
        public string Action { get; set; }
        public IDictionary<string, object> MethodParameters { get; set; }
        public List<string> Parameters { get; set; } = new List<string>();
        public bool UseCamelCase { get; set; }
        public string DefaultTextValue { get; set; }
        public string EmptyListMessage { get; set; }
        public string SelectedItemKey { get; set; }
    }

    public partial class ButtonPropertyModel : SimpleInteractionItemModel
    {
        public List<CommandButtonItem> Items { get; set; } = new List<CommandButtonItem>();
        public string CssClass { get; set; }
        public string JavaScriptModuleName { get; set; }
        public KeepActiveButtons KeepActiveButtons { get; set; }
        public string IconClassWithText { get; set; }
        public string IconClassWithoutText { get; set; }
    }

    public class NumericPropertyModel : SimpleInteractionItemModel
    {
        /// <summary>
        /// Number of decimals allowed; 0 for whole numbers.
        /// </summary>
        public int AllowDecimals { get; set; }
        public decimal? MinimumValue { get; set; }
        public decimal? MaximumValue { get; set; }
    }

    public class DateTimePickerPropertyModel : SimpleInteractionItemModel
    {
        public bool ShowDate { get; set; } = true;
        public bool ShowTime { get; set; } = true;
        public bool ShowSeconds { get; set; }
        public string TimeZoneId { get; set; }
    }

    /// <summary>
    /// A property that lays out other properties in groups of its own.
    /// </summary>
    public class PropertiesContainerModel : PropertyModel
    {
        public PropertiesContainerModel()
        {
            ExtendedControlType = ExtendedControlType.PropertiesContainer;
        }

        public List<PropertyModel> Subcomponents { get; set; } = new List<PropertyModel>();
        public Dictionary<string, FormGroupModel> Groups { get; set; } = new Dictionary<string, FormGroupModel>();
    }

    /// <summary>
    /// A table whose rows are the items of a list value.
    /// </summary>
    public class ListPropertyModel : TablePropertyModel
    {
        public string ItemTypeName { get; set; }
        public string CustomGetValue { get; set; }
        public string CustomSetValue { get; set; }
        public List<ListItemTypeModel> ItemTypes { get; set; } = new List<ListItemTypeModel>();
        public List<ListItemModel> Items { get; set; } = new List<ListItemModel>();
    }

    /// <summary>
    /// A kind of item of a list property: its name, icon and the attributes of its entries.
    /// </summary>
    public class ListItemTypeModel
    {
        public string Type { get; set; }
        public string Icon { get; set; }
        public Dictionary<string, string> aAttr { get; set; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// An item of a list property: its kind, value and whether it may be edited.
    /// </summary>
    public class ListItemModel
    {
        public ListItemModel(string type, string value, bool editable)
        {
            Type = type;
            Value = value;
            Editable = editable;
        }

        public string Type { get; set; }
        public string Value { get; set; }
        public bool Editable { get; set; }
    }
}
