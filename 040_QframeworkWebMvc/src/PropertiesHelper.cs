using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Web.Mvc;
using Qframework.Common;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Qframework.Web.Mvc
{
    /// <summary>
    /// Builds the properties of server-built forms. Every property gets its name, label, group, tab
    /// order and scope; the kind of control follows from the method.
    /// </summary>
    public static partial class PropertiesHelper
    {
        /// <summary>
        /// Scope given when a caller names none.
        /// </summary>
        private const ItemScope DefaultScope = ItemScope.All;

        /// <summary>
        /// Builds a TextBoxPropertyModel typed as PropertyModel. The css class becomes the class
        /// html attribute only when it is non-empty.
        /// </summary>
        public static PropertyModel CreateProperty(string name, string label, string groupName, int tabOrder, ItemScope scope = DefaultScope,
                                                   string value = null, string placeHolder = null, string cssClass = null, string toolTip = null)
        {
            var property = Init(new TextBoxPropertyModel(), name, label, groupName, tabOrder, scope, ControlType.TextBox);
            property.Value = value;
            property.PlaceHolder = placeHolder;
            property.ToolTip = toolTip;
            SetCssClass(property, cssClass);
            return property;
        }

        public static TextBoxPropertyModel CreateStringTextBoxProperty(string name, string label, string groupName, int tabOrder, ItemScope scope, string placeHolder,
                                                                       TextBoxSpecialMode specialMode, string value, string toolTip = null, string regularExpression = null,
                                                                       string regularExpressionErrorMessage = null, bool isRequired = false)
        {
            var property = Init(new TextBoxPropertyModel(), name, label, groupName, tabOrder, scope, ControlType.TextBox);
            property.PlaceHolder = placeHolder;
            property.SpecialMode = specialMode;
            property.Value = value;
            property.ToolTip = toolTip;
            property.RegularExpression = regularExpression;
            property.RegularExpressionErrorMessage = regularExpressionErrorMessage;
            // MinInstances 1 makes the text required and 0 makes it optional. This method sets no
            // css class.
            property.MinInstances = isRequired ? 1 : 0;
            return property;
        }

        public static TextBoxPropertyModel CreateTextAreaProperty(string name, string label, string groupName, int tabOrder, ItemScope scope, string value, string toolTip = null)
        {
            // Multiline is set before Init, which does not touch it.
            var property = Init(new TextBoxPropertyModel { Multiline = true }, name, label, groupName, tabOrder, scope, ControlType.TextArea);
            property.Value = value;
            property.ToolTip = toolTip;
            return property;
        }

        public static TextBoxPropertyModel CreateTextBoxButtonProperty(string name, string label, string groupName, string buttonText, int tabOrder, ItemScope scope,
                                                                      string value = null, string placeHolder = null, string toolTip = null, string cssClass = null, bool readOnly = false)
        {
            var property = Init(new TextBoxPropertyModel(), name, label, groupName, tabOrder, scope, ControlType.TextBox);
            // The control type stays TextBox; ExtendedControlType selects the button variant.
            property.ExtendedControlType = ExtendedControlType.TextBoxButton;
            property.Value = value;
            // The button text is kept in DefaultValue, so here DefaultValue is not the text's
            // default.
            property.DefaultValue = buttonText;
            property.PlaceHolder = placeHolder;
            property.ToolTip = toolTip;
            property.IsEditable = !readOnly;
            SetCssClass(property, cssClass);
            return property;
        }

        public static SimpleInteractionItemModel CreateHiddenProperty(string name, string groupName, int tabOrder, string value, string toolTip = null)
        {
            // Always Hidden scope with an empty label, so no label is rendered.
            var property = Init(new SimpleInteractionItemModel(), name, string.Empty, groupName, tabOrder, ItemScope.Hidden, ControlType.TextBox);
            property.Value = value;
            property.ToolTip = toolTip;
            property.RenderLabel = false;
            return property;
        }

        public static SimpleInteractionItemModel CreateLabelProperty(string name, string label, string groupName, int tabOrder, ItemScope scope, string value, string toolTip = null, string cssClass = null)
        {
            // IsEditable is set in the initializer and Init leaves it alone, so the label stays
            // read-only.
            var property = Init(new SimpleInteractionItemModel { IsEditable = false }, name, label, groupName, tabOrder, scope, ControlType.Label);
            property.ExtendedControlType = ExtendedControlType.Label;
            property.Value = value;
            property.ToolTip = toolTip;
            SetCssClass(property, cssClass);
            return property;
        }

        public static SimpleInteractionItemModel CreateCheckBoxProperty(string name, string label, string groupName, int tabOrder, ItemScope itemScope = DefaultScope, bool? value = null, string toolTip = null)
        {
            var property = Init(new SimpleInteractionItemModel(), name, label, groupName, tabOrder, itemScope, ControlType.CheckBox);
            // A null value is stored as "False". Values are bool.TrueString or bool.FalseString,
            // the form QComplexCheckbox reads back with bool.TryParse.
            property.Value = FormatBoolean(value.GetValueOrDefault());
            property.ToolTip = toolTip;
            return property;
        }

        public static SimpleInteractionItemModel CreateBooleanProperty(string name, string label, string groupName, int tabOrder, ItemScope scope, bool value)
        {
            var property = Init(new SimpleInteractionItemModel(), name, label, groupName, tabOrder, scope, ControlType.Boolean);
            property.Value = FormatBoolean(value);
            return property;
        }

        /// <summary>
        /// A checkbox that enables its sub-component: with blockOnUnCheck the sub-component is
        /// blocked while unchecked, else while checked.
        /// </summary>
        public static ComplexCheckboxModel CreateComplexCheckBoxProperty(string name, string label, string groupName, int tabOrder, ItemScope scope, bool readOnly, bool value,
                                                                         PropertyModel subcomponent, bool showBlockedSubComponentReadOnly = false, bool blockOnUnCheck = true)
        {
            var property = Init(new ComplexCheckboxModel(), name, label, groupName, tabOrder, scope, ControlType.CheckBox);
            property.IsEditable = !readOnly;
            property.Value = FormatBoolean(value);
            property.Subcomponent = subcomponent;
            property.ShowBlockedSubComponentReadOnly = showBlockedSubComponentReadOnly;
            property.BlocksOnUnCheck = blockOnUnCheck;
            // The two flags are always opposite, so exactly one state blocks. Example:
            // blockOnUnCheck true and value false render the sub-component blocked, either hidden
            // or, with showBlockedSubComponentReadOnly, read-only.
            property.BlocksOnCheck = !blockOnUnCheck;
            return property;
        }

        public static SelectPropertyModel CreateComboBoxProperty(string name, string label, string groupName, List<SelectListItem> items, int tabOrder, ItemScope scope = DefaultScope,
                                                                 bool allowMultiple = false, string value = null, string toolTip = null, string placeHolder = null)
        {
            var property = Init(new SelectPropertyModel(), name, label, groupName, tabOrder, scope, ControlType.ComboBox);
            // Null items become an empty list, so Items is never null here.
            property.Items = items ?? new List<SelectListItem>();
            property.AllowMultiple = allowMultiple;
            // Without a value, the first item already marked Selected supplies it. If no item is
            // marked, Value stays null.
            property.Value = value ?? property.Items.Where(i => i.Selected).Select(i => i.Value).FirstOrDefault();
            property.ToolTip = toolTip;
            property.PlaceHolder = placeHolder;
            // A non-null value reselects items by exact, case-sensitive match, clearing any flags
            // the caller set.
            MarkSelected(property.Items, property.Value);
            return property;
        }

        /// <summary>
        /// A combo box of the members of an enum, each shown with its text from the resources
        /// (the member name when the resources have none).
        /// </summary>
        public static SelectPropertyModel CreateComboBoxProperty(string name, string label, string groupName, Type enumType, ResourceManager resourceManager, int tabOrder, ItemScope scope = DefaultScope, string value = null)
        {
            // The member name is both the value and the resource key. Example: a member Daily
            // shows the resource text for "Daily", or "Daily" itself when there is none.
            var items = Enum.GetNames(enumType)
                            .Select(n => new SelectListItem { Value = n, Text = GetResourceText(resourceManager, n) })
                            .ToList();
            return CreateComboBoxProperty(name, label, groupName, items, tabOrder, scope, false, value);
        }

        public static SelectPropertyModel CreateCheckBoxListProperty(string name, string label, string groupName, List<SelectListItem> items, int tabOrder, ItemScope scope, string value, string toolTip = null)
        {
            // Passes allowMultiple true; Selected is then recomputed below from the split value.
            var property = CreateComboBoxProperty(name, label, groupName, items, tabOrder, scope, true, value, toolTip);
            property.ControlType = ControlType.CheckBoxList;
            property.IsMultivalued = true;
            // Example: "a, b;c" selects the items whose values are a, b and c. A null or empty
            // value leaves every item unselected.
            var values = SplitValues(value);
            foreach (var item in property.Items)
            {
                item.Selected = values.Contains(item.Value);
            }

            return property;
        }

        public static SelectPropertyModel CreateRadioButtonProperty(string name, string label, string groupName, List<SelectListItem> items, int tabOrder, ItemScope scope, string value)
        {
            // Single choice: allowMultiple is false and the value is not split.
            var property = CreateComboBoxProperty(name, label, groupName, items, tabOrder, scope, false, value);
            property.ControlType = ControlType.RadioButton;
            return property;
        }

        public static DynamicComboBoxModel CreateDynamicComboBoxProperty(string name, string label, string group, string action, int position, IDictionary<string, object> methodParameters = null,
                                                                         ItemScope scope = DefaultScope, string value = null, bool useCamelCase = false, string defaultTextValue = null)
        {
            // Builds no items; only the action name and its parameters are stored.
            var property = Init(new DynamicComboBoxModel(), name, label, group, position, scope, ControlType.ComboBox);
            property.ExtendedControlType = ExtendedControlType.DynamicComboBox;
            property.Action = action;
            property.MethodParameters = methodParameters;
            property.Value = value;
            property.UseCamelCase = useCamelCase;
            property.DefaultTextValue = defaultTextValue;
            return property;
        }

        public static DynamicComboBoxModel CreateDynamicCheckBoxListProperty(string name, string label, string group, string action, int position, IDictionary<string, object> methodParameters,
                                                                             ItemScope scope, string value, string defaultTextValue, List<string> parameters, string emptyListMessage)
        {
            // A list never uses camelCase, and Parameters is never null.
            var property = CreateDynamicComboBoxProperty(name, label, group, action, position, methodParameters, scope, value, false, defaultTextValue);
            property.ControlType = ControlType.CheckBoxList;
            property.ExtendedControlType = ExtendedControlType.DynamicCheckBoxList;
            property.IsMultivalued = true;
            property.Parameters = parameters ?? new List<string>();
            property.EmptyListMessage = emptyListMessage;
            return property;
        }

        public static GenericSelectorPropertyModel CreateGenericSelectorProperty(string name, string label, string groupName, List<SelectListItem> items, int tabOrder, ItemScope scope,
                                                                               string keysLabel = null, bool enableSorting = false, bool AllowEmptyValues = false, string EmptyListMessage = null,
                                                                               bool mustReload = false, string customClass = null)
        {
            var property = Init(new GenericSelectorPropertyModel(), name, label, groupName, tabOrder, scope, ControlType.ItemSelector);
            property.ExtendedControlType = ExtendedControlType.GenericSelector;
            property.Items = items ?? new List<SelectListItem>();
            // The selector's options are its items (the formula builder adds the saved value to them).
            property.ListOptions = property.Items;
            // Always multiple, whatever the items.
            property.AllowMultiple = true;
            property.KeysLabel = keysLabel;
            property.EnableSorting = enableSorting;
            property.AllowEmptyValues = AllowEmptyValues;
            property.EmptyListMessage = EmptyListMessage;
            property.MustReload = mustReload;
            property.CustomClass = customClass;
            // Values is taken once from the items' Selected flags, in item order. Later changes to
            // Items do not update it.
            property.Values = property.Items.Where(i => i.Selected).Select(i => i.Value).ToList();
            return property;
        }

        public static ButtonPropertyModel CreateButtonProperty(string name, string value, string groupName, List<CommandButtonItem> items, int tabOrder, ItemScope scope = DefaultScope,
                                                               string ihtmlAttributes = null, string javaScriptModuleName = null, KeepActiveButtons keepActiveButtons = KeepActiveButtons.None)
        {
            // Init gets an empty label; the label and RenderLabel are set from value below.
            var property = Init(new ButtonPropertyModel(), name, string.Empty, groupName, tabOrder, scope, ControlType.CommandButton);
            property.ExtendedControlType = ExtendedControlType.Button;
            property.Value = value;
            property.Items = items ?? new List<CommandButtonItem>();
            // ihtmlAttributes is stored as CssClass, not in HtmlAttributes.
            property.CssClass = ihtmlAttributes;
            property.JavaScriptModuleName = javaScriptModuleName;
            property.KeepActiveButtons = keepActiveButtons;
            // The label is shown only when value is non-empty, with value as its text.
            property.RenderLabel = !string.IsNullOrEmpty(value);
            property.Label = value;
            return property;
        }

        public static NumericPropertyModel CreateNumericProperty(string name, string label, string groupName, int tabOrder, ItemScope scope = DefaultScope, int allowDecimals = 0,
                                                                 decimal? minimumValue = null, decimal? maximumValue = null, decimal? value = null, string toolTip = null, string placeHolder = null)
        {
            var property = Init(new NumericPropertyModel(), name, label, groupName, tabOrder, scope, ControlType.TextBox);
            property.AllowDecimals = allowDecimals;
            property.MinimumValue = minimumValue;
            property.MaximumValue = maximumValue;
            // The invariant culture keeps the decimal point: 1234.5 becomes "1234.5" whatever the
            // server's culture.
            property.Value = value?.ToString(CultureInfo.InvariantCulture);
            property.ToolTip = toolTip;
            property.PlaceHolder = placeHolder;
            return property;
        }

        public static DateTimePickerPropertyModel CreateDatePickerProperty(string name, string label, string groupName, int tabOrder, ItemScope scope = DefaultScope, DateTime? value = null)
        {
            var property = Init(new DateTimePickerPropertyModel { ShowTime = false }, name, label, groupName, tabOrder, scope, ControlType.DatePicker);
            // The round-trip format "o" keeps the Kind. Utc ends in Z, Local carries its offset,
            // and Unspecified has neither.
            property.Value = value?.ToString("o", CultureInfo.InvariantCulture);
            return property;
        }

        public static DateTimePickerPropertyModel CreateTimePickerProperty(string name, string label, string groupName, int tabOrder, ItemScope scope, DateTime? value)
        {
            var property = Init(new DateTimePickerPropertyModel { ShowDate = false }, name, label, groupName, tabOrder, scope, ControlType.TimePicker);
            property.Value = value?.ToString("o", CultureInfo.InvariantCulture);
            return property;
        }

        /// <summary>
        /// A date and time picker; the value is the UTC instant, shown in the given time zone.
        /// </summary>
        public static DateTimePickerPropertyModel CreateDateTimePickerProperty(string name, string label, string groupName, int tabOrder, ItemScope scope, DateTime? value,
                                                                               bool readOnly, bool showSeconds, bool dateOnly, bool timeOnly, bool allowEmpty, string timeZoneId)
        {
            var property = Init(new DateTimePickerPropertyModel(), name, label, groupName, tabOrder, scope, ControlType.DateTimePicker);
            property.IsEditable = !readOnly;
            property.ShowSeconds = showSeconds;
            // dateOnly hides the time and timeOnly hides the date; with both set, neither shows.
            property.ShowDate = !timeOnly;
            property.ShowTime = !dateOnly;
            // allowEmpty false makes the value required.
            property.MinInstances = allowEmpty ? 0 : 1;
            property.TimeZoneId = timeZoneId;
            // SpecifyKind relabels without converting, so a local clock reading would be taken as
            // UTC; the caller must pass the UTC instant. The text always ends in Z.
            property.Value = value.HasValue ? DateTime.SpecifyKind(value.Value, DateTimeKind.Utc).ToString("o", CultureInfo.InvariantCulture) : null;
            return property;
        }

        /// <summary>
        /// A combo box of this machine's time zones, the given zone selected.
        /// </summary>
        public static SelectPropertyModel CreateTimeZoneCombobox(string name, string label, string groupName, int tabOrder, ItemScope scope, string timeZoneId)
        {
            // Ids come from the server's time zone list. A timeZoneId not in it leaves no item
            // selected, while Value still holds it.
            var items = TimeZoneInfo.GetSystemTimeZones()
                                    .Select(z => new SelectListItem { Value = z.Id, Text = z.DisplayName, Selected = z.Id == timeZoneId })
                                    .ToList();
            var property = CreateComboBoxProperty(name, label, groupName, items, tabOrder, scope, false, timeZoneId);
            property.ExtendedControlType = ExtendedControlType.TimeZoneCombobox;
            return property;
        }

        public static SimpleInteractionItemModel CreateUserSelectProperty(string name, string label, string groupName, string value, string description, int tabOrder, ItemScope scope = DefaultScope)
        {
            var property = Init(new SimpleInteractionItemModel(), name, label, groupName, tabOrder, scope, ControlType.MemberSelector);
            property.ExtendedControlType = ExtendedControlType.UserSelect;
            property.Value = value;
            // The only option is the current member, selected, with description as its text.
            property.ListOptions = new List<SelectListItem> { new SelectListItem { Value = value, Text = description, Selected = true } };
            return property;
        }

        public static SimpleInteractionItemModel CreateFileUploaderProperty(string name, string label, string groupName, int tabOrder, ItemScope scope, IDictionary<string, object> htmlAttributes, string value)
        {
            var property = Init(new SimpleInteractionItemModel(), name, label, groupName, tabOrder, scope, ControlType.File);
            property.ExtendedControlType = ExtendedControlType.FileUploader;
            property.HtmlAttributes = htmlAttributes;
            property.Value = value;
            return property;
        }

        public static PropertiesContainerModel CreatePropertiesContainerProperty(string name, string label, string groupName, int tabOrder, ItemScope scope,
                                                                                 List<PropertyModel> properties, Dictionary<string, FormGroupModel> groups)
        {
            var property = Init(new PropertiesContainerModel(), name, label, groupName, tabOrder, scope, ControlType.List);
            // Null inputs become empty collections.
            property.Subcomponents = properties ?? new List<PropertyModel>();
            property.Groups = groups ?? new Dictionary<string, FormGroupModel>();
            return property;
        }

        public static TablePropertyModel CreateTableProperty(string name, string label, string groupName, int tabOrder, ItemScope scope = DefaultScope,
                                                             List<ColumnModel> columns = null, object dataList = null, Dictionary<string, Dictionary<string, ItemActionModel>> customActions = null,
                                                             string uniqueId = null)
        {
            var property = Init(new TablePropertyModel(), name, label, groupName, tabOrder, scope, ControlType.Grid);
            property.Columns = columns ?? new List<ColumnModel>();
            property.DataList = dataList;
            property.CustomActions = customActions;
            // A null or empty uniqueId falls back to the name.
            property.UniqueId = string.IsNullOrEmpty(uniqueId) ? name : uniqueId;
            return property;
        }

        /// <summary>
        /// Sets the fields every property shares. RenderLabel is true only for a non-empty label;
        /// callers may later override it, ControlType or ExtendedControlType.
        /// </summary>
        private static T Init<T>(T property, string name, string label, string groupName, int tabOrder, ItemScope scope, ControlType controlType) where T : PropertyModel
        {
            property.Name = name;
            property.Label = label;
            property.GroupName = groupName;
            property.TabOrder = tabOrder;
            property.Scope = scope;
            property.ControlType = controlType;
            property.RenderLabel = !string.IsNullOrEmpty(label);
            return property;
        }

        private static void SetCssClass(PropertyModel property, string cssClass)
        {
            if (!string.IsNullOrEmpty(cssClass))
            {
                // Replaces HtmlAttributes with a single class entry, dropping any attributes set
                // before.
                property.HtmlAttributes = new Dictionary<string, object> { { "class", cssClass } };
            }
        }

        private static string FormatBoolean(bool value)
        {
            // Always "True" or "False", whatever the culture.
            return value ? bool.TrueString : bool.FalseString;
        }

        private static void MarkSelected(IEnumerable<SelectListItem> items, string value)
        {
            // A null value keeps the caller's Selected flags.
            if (value == null)
            {
                return;
            }

            foreach (var item in items)
            {
                item.Selected = item.Value == value;
            }
        }

        private static List<string> SplitValues(string value)
        {
            // Both ',' and ';' separate entries, and each entry is trimmed: "a, b;;c" gives a, b
            // and c. RemoveEmptyEntries runs before Trim, so "a, ,b" gives a, an empty entry and
            // b.
            return string.IsNullOrEmpty(value) ? new List<string>() : value.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToList();
        }

        private static string GetResourceText(ResourceManager resourceManager, string key)
        {
            try
            {
                // A null manager or a missing key yields the key itself.
                return resourceManager?.GetString(key) ?? key;
            }
            catch (MissingManifestResourceException)
            {
                // The key is also returned when the manager finds no resource set. Other
                // exceptions propagate.
                return key;
            }
        }
    }
}
