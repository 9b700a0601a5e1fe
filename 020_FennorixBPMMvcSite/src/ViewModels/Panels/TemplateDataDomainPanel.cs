/*
 * Builds the editor panel for a data domain model as a list of typed property models. The
 * constructor sets the save flags and the form groups, then adds the general and data-source
 * properties. It then hands one configuration XML node to the private builders, which read
 * attributes from it and append their own properties. All of them share one `uid` counter passed
 * by `ref`, so the order of the builder calls sets each property's number.
 * `CreateExtendedProperty` attaches display conditions, a configuration path and a tooltip to each
 * property, and `SetReadOnlyMode` later lowers scopes and strips editing from the arguments table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using System.Web.UI.WebControls;
using System.Xml;
using Newtonsoft.Json;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using Fennorix.DataSource.Design;
using Fennorix.Domain.Design;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using CommandButtonItem = Qframework.Web.Mvc.Models.CustomProperties.CommandButtonItem;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// Works only through the `Properties` list, the `Groups` dictionary and the save flags it gets
    /// from `BPMPanel`, filling them once in the constructor and adjusting them in
    /// `SetReadOnlyMode`.
    /// </summary>
    public class TemplateDataDomainPanel : BPMPanel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TemplateDataDomainPanel(DataDomainModel model, bool isReadOnly, bool isNewElement)
        {
            #region Properties

            // Meta
            this.ModuleName = JsGlobal.TabActions;
            this.HeaderPropertyName = JsGlobal.PropName;
            this.HeaderIconClass = JsGlobal.ConfigurationActive;

            // Callbacks
            this.AllowSave = !isReadOnly;

            // Save-and-clean is offered only for a new element that is also editable; an existing
            // element or a read-only panel gets false.
            this.AllowSaveAndClean = !isReadOnly && isNewElement;

            // Header
            AddHeaderGroupName();

            // General
            AddGeneralGroupName(Resources.General);

            // Grupos
            this.Groups.Add(JsGlobal.Properties, new FormGroupModel(1, JsGlobal.Properties, Resources.Properties, false) { SubGroups = new Dictionary<string, FormGroupModel>
                {
                    { JsGlobal.Behavior, CreateFormGroupModel(0, JsGlobal.Behavior, Resources.Behavior) },
                    { JsGlobal.Layout, CreateFormGroupModel(1, JsGlobal.Layout, Resources.Layout) },
                    { JsGlobal.Format, CreateFormGroupModel(2, JsGlobal.Format, Resources.Format) },
                    { JsGlobal.Restrictions, CreateFormGroupModel(3, JsGlobal.Restrictions, Resources.Restrictions) }
                }
            });

            // Shared numbering for every property built below, incremented after each use: Id gets
            // 0, Description 1, Container 2, item type 3, control type 4, data type 5, data source
            // type 6, data source configuration 7 and the data source container 8, so
            // `FormatProperties` starts at 9.
            int uid = 0;

            // Header
            AddHeaderProperty(model.Name, ItemScope.FormAndList);

            // Id
            AddIdProperty(model.Id, uid++);

            // Description
            AddDescriptionProperty(model.Description, uid++);

            // Container
            AddContainerProperty(model.ContainerId, uid++);

            // Element type
            this.Properties.Add(BPMPropertiesHelper.CreateProperty(JsGlobal.ItemType, string.Empty, JsGlobal.GeneralGroupName,
                uid++, ItemScope.None, model.ItemType.ToString(), string.Empty));

            // Control type
            var ddList = DataDomainBase.GetDesignControlTypes().Select(x =>
                    new SelectListItem { Text = DataDomainBase.GetDesignControlFriendlyName(x), Value = x.ToString() })
                .OrderBy(x => x.Text).ToList();

            // The control type combo offers every design control type, sorted by friendly name,
            // and preselects the model's control type; the data type combo below it holds only the
            // model's current data type as its single option.
            this.Properties.Add(
                PropertiesHelper.CreateComboBoxProperty(JsGlobal.ControlType, Resources.ControlType + JsGlobal.Param,
                    JsGlobal.GeneralGroupName, ddList, uid++,
                    ItemScope.FormAndList, false, model.ControlType.ToString()));

            // Data type
            this.Properties.Add(PropertiesHelper.CreateComboBoxProperty(JsGlobal.DataType, Resources.DataType + JsGlobal.Param,
                    JsGlobal.GeneralGroupName, new List<SelectListItem> {
                    new SelectListItem { Text = model.DataType.ToString(), Value = model.DataType.ToString() }},
                     uid++, ItemScope.FormAndList, false, model.DataType.ToString()));

            #region Datasource

            // Manually populate data sources dropdown list

            var ddDataSource =
                DataSourceFactory.GetDataSources().Select(x => new SelectListItem
                    {
                        Text = DataSourceFactory.GetDataSourceFriendlyName(x),
                        Value = x.ToString()
                    })
                    .OrderBy(x => x.Text).ToList();

            // Created in the Behavior group rather than the General group, because it is shown
            // inside the data source container, whose own group dictionary below defines Behavior.
            // The value is assigned after creation from the model's data source type name.
            var dataSourceType = PropertiesHelper.CreateComboBoxProperty(JsGlobal.DataSourceType, string.Empty,
                JsGlobal.Behavior, ddDataSource, uid++, ItemScope.FormAndList);
            dataSourceType.Value = model.DataSourceType.ToString();

            // A single Configure button with no text; its title is the only visible label.
            var commands = new List<CommandButtonItem>
            {
                new CommandButtonItem { Class = JsGlobal.Configure, Text = string.Empty, Title = Resources.Configure }
            };

            // The button property carries the current configuration as JSON in its `Value` and is
            // scoped to the form only, so it does not appear in list views.
            var dataSourceConfiguration = PropertiesHelper.CreateButtonProperty(JsGlobal.DataSourceConfiguration,
                string.Empty, JsGlobal.Behavior, commands, uid++, visibility: ItemScope.Form,
                title: Resources.ConfigureDataSource, icon: string.Format("{0} fa fa-cog", JsGlobal.Configure),
                keepActiveButtons: KeepActiveButtons.None);

            // A null configuration gives an empty string. Otherwise the object is serialized
            // without camel-casing its member names, with dates handled as `DateTime`.
            dataSourceConfiguration.Value = model.DataSourceConfiguration != null
                ? JsonHelper.SerializeObjectWithoutCamel(model.DataSourceConfiguration, DateParseHandling.DateTime)
                    .ToString() : string.Empty;

            // The container needs its own group map: the single Behavior group at index 0 has an
            // empty display name and matches the group key both child properties were created
            // with.
            var dataSourceGr = new Dictionary<string, FormGroupModel>
            {
                {
                    JsGlobal.Behavior,
                    new FormGroupModel(0, JsGlobal.Behavior, string.Empty)
                }
            };

            // Data source
            var dataSource = BPMPropertiesHelper.CreatePropertiesContainerProperty(JsGlobal.DataSource,
                Resources.DataSourceType + JsGlobal.Param, JsGlobal.GeneralGroupName, uid++, ItemScope.Form);

            // The two child properties are never added to `Properties` directly; they reach the
            // panel only through this container, even though their numbers (6 and 7) are lower
            // than the container's (8).
            dataSource.Subcomponents = new List<PropertyModel> { dataSourceType, dataSourceConfiguration };
            dataSource.Groups = dataSourceGr;

            this.Properties.Add(dataSource);

            #endregion

            // XML RAIZ
            var node = model.ConfigurationXml?.SelectSingleNode(JsGlobal.Configuration);

            // `node` is null when the model has no configuration XML or when the XML has no
            // matching node. Every builder checks for that and keeps its defaults. The call order
            // fixes the numbering: format 9–15, layout 16, date restrictions 17–19, behavior
            // 20–21, validation 22–27.
            FormatProperties(ref uid, node);

            LayoutProperties(ref uid, node);

            RestrictionProperties(ref uid, node);

            BehaviorProperties(ref uid, node);

            // The overload that takes the model runs last; its length and value limits come from
            // the model itself, and only its text settings come from the XML node.
            RestrictionProperties(ref uid, node, model);

            #endregion
        }

        /// <summary>
        /// Create Validations properties
        /// </summary>
        private void RestrictionProperties(ref int uid, XmlNode node, DataDomainModel model)
        {
            #region MaxLength

            // Upper bound for the max length field.
            int max = int.MaxValue;

            // `Math.Max(0, …)` clamps a negative model length to 0 for the last argument, so -5
            // becomes 0 there; a value of 0 or more passes through unchanged.
            var maxLength = BPMPropertiesHelper.CreateNumericProperty(JsGlobal.MaxLength, Resources.MaxLength + JsGlobal.Param,
                JsGlobal.Restrictions, uid++, ItemScope.Form, 0, 0, max,
                Math.Max(0, Math.Min(model.MaxLength, int.MaxValue)));

            // The displayed value is the model's own number written with the invariant culture, so
            // the text does not change with the server's culture.
            maxLength.Value = model.MaxLength.ToString(CultureInfo.InvariantCulture);

            // Gives the property a read-only display condition with value true and no
            // configuration path, so its `ConfigurationPath` stays as the factory set it.
            CreateExtendedProperty(maxLength, JsGlobal.KeyBpmReadonlyProperty, JsGlobal.StringTrue, string.Empty,
                Resources.MaxLengthDescription);

            #endregion MaxLength

            #region MinValue

            // Uses the helper's defaults for scope and range; only the name, label, group and
            // number are given.
            var minValue = BPMPropertiesHelper.CreateNumericProperty(JsGlobal.MinValue, Resources.MinValue + JsGlobal.Param,
                JsGlobal.Restrictions, uid++);
            minValue.Value = model.MinValue.ToString(CultureInfo.InvariantCulture);

            // Shown under the apply-config condition tied to the Behavior value, the same
            // condition used for max value and decimal count.
            CreateExtendedProperty(minValue, JsGlobal.KeyBpmApplyConfig, JsGlobal.Behavior, string.Empty, Resources.MinValueDescription);

            #endregion

            #region MaxValue

            // Bounded by the largest numeric value JavaScript can hold, passed both as the limit
            // and as the default, so the browser can represent any value the field allows.
            var maxValue = BPMPropertiesHelper.CreateNumericProperty(JsGlobal.MaxValue, Resources.MaxValue + JsGlobal.Param,
                JsGlobal.Restrictions, uid++, ItemScope.Form, 0, null, CommonsHelper.MaximumValidJavaScriptNumericValue, CommonsHelper.MaximumValidJavaScriptNumericValue);
            maxValue.Value = model.MaxValue.ToString(CultureInfo.InvariantCulture);

            CreateExtendedProperty(maxValue, JsGlobal.KeyBpmApplyConfig, JsGlobal.Behavior, string.Empty, Resources.MaxValueDescription);

            #endregion MaxValue

            #region RegEx

            // Starts empty and takes a value only from the XML node in the apply step below.
            var regEx = BPMPropertiesHelper.CreateProperty(JsGlobal.RegularExpression, Resources.RegularExpression + JsGlobal.Param,
                JsGlobal.Restrictions, uid++, ItemScope.Form, string.Empty, string.Empty);

            // The configuration path makes the regular expression save under the Configuration
            // part of the extended properties path.
            CreateExtendedProperty(regEx, JsGlobal.KeyBpmReadonlyProperty, JsGlobal.StringFalse, JsGlobal.Configuration, Resources.RegularExpressionDescription);

            #endregion

            #region Formatmessage

            // The error message shown when the regular expression does not match, stored under its
            // own configuration path.
            var regExError = BPMPropertiesHelper.CreateProperty(JsGlobal.FormatErrorMessage, Resources.FormatErrorMessage + JsGlobal.Param,
                JsGlobal.Restrictions, uid++, ItemScope.Form, string.Empty, string.Empty);

            CreateExtendedProperty(regExError, JsGlobal.KeyBpmReadonlyProperty, JsGlobal.StringFalse, JsGlobal.FormatErrorMessage, Resources.FormatErrorMessageDescription);

            #endregion

            #region Specialmode

            // Options come from the `TextBoxSpecialMode` enum, with display texts looked up
            // through the shared framework resource manager.
            var specialMode = PropertiesHelper.CreateComboBoxProperty(JsGlobal.SpecialMode, Resources.SpecialMode + JsGlobal.Param,
                JsGlobal.Behavior, typeof(TextBoxSpecialMode), Qframework.Common.Properties.Resources.ResourceManager,
                uid++, ItemScope.Form);

            CreateExtendedProperty(specialMode, JsGlobal.KeyBpmReadonlyProperty, JsGlobal.StringTrue, JsGlobal.SpecialMode,
                Resources.SpecialModeDescription);

            #endregion

            #region Apply

            // Only the three text settings come from the XML; length and min/max values always
            // come from the model. A missing attribute falls back to an empty string.
            if (node != null)
            {
                regEx.Value = XmlHelper.GetAttributeValue(node, JsGlobal.RegularExpression, string.Empty).ToString();
                regExError.Value = XmlHelper.GetAttributeValue(node, JsGlobal.FormatErrorMessage, string.Empty).ToString();
                specialMode.Value = XmlHelper.GetAttributeValue(node, JsGlobal.SpecialMode, string.Empty).ToString();
            }

            #endregion

            // The six properties are appended only after they are all built and configured, after
            // everything the earlier builders added.
            this.Properties.Add(maxLength);
            this.Properties.Add(minValue);
            this.Properties.Add(maxValue);
            this.Properties.Add(regEx);
            this.Properties.Add(regExError);
            this.Properties.Add(specialMode);
        }

        /// <summary>
        /// Create Restriction properties
        /// </summary>
        private void RestrictionProperties(ref int uid, XmlNode node)
        {

            #region Compareoperator

            // Options come from the `DateCompareOperator` enum, labelled through the framework
            // resource manager; the extended path is the Format key.
            var compareOperator = PropertiesHelper.CreateComboBoxProperty(JsGlobal.DateCompareOperator, Resources.DateCompareOperator + JsGlobal.Param,
                JsGlobal.Restrictions, typeof(DateCompareOperator), Qframework.Common.Properties.Resources.ResourceManager,
                uid++, ItemScope.Form);

            CreateExtendedProperty(compareOperator, JsGlobal.KeyBpmReadonlyProperty, JsGlobal.StringTrue, JsGlobal.Format, Resources.DateCompareOperatorDescription);

            #endregion

            #region ComingDate

            // A checkbox that carries a dependent date picker as its subcomponent.
            var compareDateWithToday = BPMPropertiesHelper.CreateComplexCheckBoxProperty(JsGlobal.ComparedateWithToday,
                Resources.CompareDateWithToday, JsGlobal.Restrictions, uid++, ItemScope.Form);

            // Blocks the dependent control when checked but not when unchecked.
            compareDateWithToday.BlocksOnCheck = true;
            compareDateWithToday.BlocksOnUnCheck = false;
            CreateExtendedProperty(compareDateWithToday, JsGlobal.KeyBpmReadonlyProperty, JsGlobal.StringTrue, string.Empty, Resources.DateToCompareDescription);

            // Date picker with no label; it is shown only through the checkbox's `Subcomponent`.
            var dateToCompare = PropertiesHelper.CreateDatePickerProperty(JsGlobal.ComparedateCustom, string.Empty, JsGlobal.Restrictions,
                uid++, ItemScope.Form);

            CreateExtendedProperty(dateToCompare, JsGlobal.KeyBpmReadonlyProperty, JsGlobal.StringTrue, JsGlobal.DateDecision, string.Empty);

            // The picker is not added to `Properties`, so `SetReadOnlyMode` reaches it only
            // through this link.
            compareDateWithToday.Subcomponent = dateToCompare;

            #endregion

            #region Apply config

            // The checkbox state comes from whether a custom date is stored. A missing or empty
            // attribute sets it to false and leaves the picker empty. Any non-empty text, for
            // example "x", sets it to true and copies the text unchanged into the picker.
            if (node != null)
            {
                var date = XmlHelper.GetAttributeValue(node, JsGlobal.ComparedateCustom);
                if (string.IsNullOrEmpty(date))
                {
                    compareDateWithToday.Value = JsGlobal.StringFalse;
                }
                else
                {
                    compareDateWithToday.Value = JsGlobal.StringTrue;
                    dateToCompare.Value = date;
                }

                // A missing attribute defaults to the name of `None`; the text is parsed to the
                // enum and written back as its name, so the combo gets an enum member name.
                compareOperator.Value = GlobalizationHelper.ParseEnum<DateCompareOperator>(XmlHelper.GetAttributeValue(node, JsGlobal.DateCompareOperator,
                    DateCompareOperator.None.ToString())).ToString();
            }

            #endregion

            // Added in a different order from their numbering: the checkbox (18) comes before the
            // operator (17), and the picker (19) is reached only through the checkbox.
            this.Properties.Add(compareDateWithToday);
            this.Properties.Add(compareOperator);
        }

        /// <summary>
        /// Create Format properties
        /// </summary>
        private void FormatProperties(ref int uid, XmlNode node)
        {
            #region DecimalCount

            // 255 is both the numeric field's maximum and the value used to clamp a larger stored
            // count in the apply step.
            var decimals = 255;
            var decimalCount = BPMPropertiesHelper.CreateNumericProperty(JsGlobal.DecimalCount, Resources.DecimalCount + JsGlobal.Param,
                JsGlobal.Format, uid++, min: 0, max: decimals);

            // Shown under the apply-config condition with the Behavior value; saved under the
            // Configuration path.
            CreateExtendedProperty(decimalCount, JsGlobal.KeyBpmApplyConfig, JsGlobal.Behavior, JsGlobal.Configuration, Resources.DecimalCountDescription);

            #endregion

            #region CSS

            // The four CSS text fields have no display condition or value, only a configuration
            // path named after each key, so each is always shown.
            var css = BPMPropertiesHelper.CreateProperty(JsGlobal.Css, Resources.Css + JsGlobal.Param, JsGlobal.Layout,
                uid++, ItemScope.Form, string.Empty, string.Empty);

            CreateExtendedProperty(css, string.Empty, string.Empty, JsGlobal.Css, Resources.CssDescription);

            #endregion

            #region ReadonlyCss

            var readonlyCss = BPMPropertiesHelper.CreateProperty(JsGlobal.ReadonlyCss, Resources.ReadonlyCss + JsGlobal.Param,
                JsGlobal.Layout, uid++, ItemScope.Form, string.Empty, string.Empty);

            CreateExtendedProperty(readonlyCss, string.Empty, string.Empty, JsGlobal.ReadonlyCss, Resources.ReadonlyCssDescription);

            #endregion

            #region ContainerCss

            var containerCss = BPMPropertiesHelper.CreateProperty(JsGlobal.ContainerCss, Resources.ContainerCss + JsGlobal.Param,
                JsGlobal.Layout, uid++, ItemScope.Form, string.Empty, string.Empty);

            CreateExtendedProperty(containerCss, string.Empty, string.Empty, JsGlobal.ContainerCss, Resources.ContainerCssDescription);

            #endregion

            #region ContainerReadonlyCss

            var containerReadonlyCss = BPMPropertiesHelper.CreateProperty(JsGlobal.ContainerReadonlyCss, Resources.ContainerReadonlyCss + JsGlobal.Param,
                JsGlobal.Layout, uid++, ItemScope.Form, string.Empty, string.Empty);

            CreateExtendedProperty(containerReadonlyCss, string.Empty, string.Empty, JsGlobal.ContainerReadonlyCss,
                Resources.ContainerReadonlyCssDescription);

            #endregion

            #region Argumentsformat

            // Key/value table for extra arguments, filled from XML child nodes in the apply step.
            var arguments = BPMPropertiesHelper.CreateTableProperty(JsGlobal.Attributes, Resources.Attributes + JsGlobal.Param,
                JsGlobal.Layout, uid++, ItemScope.Form);

            // Narrow, centred, unsortable selection column that drives the multi-row Delete
            // action.
            arguments.Columns.Add(new ColumnModel
            {
                Field = JsGlobal.ArgumentsSelected,
                Title = string.Empty,
                Checkbox = true,
                Width = "25px",
                Align = "center",
                Sortable = false
            });

            // Both the key and value columns are editable in place; `SetReadOnlyMode` later
            // replaces them with plain HTML columns.
            arguments.Columns.Add(new ColumnModel
            {
                Field = JsGlobal.ArgumentsName,
                Title = Resources.Key,
                Editable = new EditableColumnModelExtension()
            });

            arguments.Columns.Add(new ColumnModel
            {
                Field = JsGlobal.ArgumentsValue,
                Title = Resources.Value,
                Editable = new EditableColumnModelExtension()
            });

            // The key column is the row identifier, and the check on that identifier is turned on
            // when an edited row is saved. Tab moves to the next editable cell, and double-click
            // runs no default action.
            arguments.EnableDoubleClickForDefaultAction = false;
            arguments.CheckUniqueIdOnEditableSave = true;
            arguments.TabGoesToNextEditable = true;
            arguments.UniqueId = JsGlobal.ArgumentsName;
            arguments.ShowCheckBoxInHeader = true;

            // Add sits in the action bar and is always kept active. Delete is registered under the
            // Arguments key and is not kept active; neither is limited to a single row.
            arguments.CustomActions = new Dictionary<string, Dictionary<string, ItemActionModel>>()
                    {
                        { JsGlobal.ActionBar, new Dictionary<string,ItemActionModel> {
                            { JsGlobal.ModuleConfigAdd, new ItemActionModel { AppliesToOnlyOne = false, Description = Resources.Add, IconClass = JsGlobal.FaPlus, KeepAlways = true, Name = JsGlobal.ModuleConfigAdd, type = ItemActionType.ActionBarLarge } }
                        } },
                        { JsGlobal.Arguments, new Dictionary<string,ItemActionModel>() {
                            { JsGlobal.ModuleConfigDelete, new ItemActionModel { AppliesToOnlyOne = false, Description = Resources.Delete, IconClass = JsGlobal.FaTrashO, KeepAlways = false, Name = JsGlobal.ModuleConfigDelete, type = ItemActionType.ActionBarLarge } }
                        } }
                    };

            CreateExtendedProperty(arguments, string.Empty, string.Empty, JsGlobal.Arguments, Resources.AttributesDescription);

            #region AddEmtpyOptionToDdl

            // Defaults to false. Only the display value is set, not a condition, so
            // `CreateExtendedProperty` adds just the value attribute.
            var addEmptyOptionToDdl = PropertiesHelper.CreateBooleanProperty(JsGlobal.AddEmptyOptionToComboBox, Resources.AddEmptyOptionToComboBox,
                JsGlobal.Behavior, uid++, ItemScope.Form, false);

            CreateExtendedProperty(addEmptyOptionToDdl, string.Empty, JsGlobal.EmptyOption, JsGlobal.EmptyOption, Resources.AddEmptyOptionDescription);

            #endregion

            #endregion

            #region Apply configuration properties

            // Without a node, only the decimal count gets a default (see the else branch); every
            // other property keeps its factory value.
            if (node != null)
            {
                // Decimals
                decimalCount.Value = XmlHelper.GetAttributeValue(node, JsGlobal.DecimalCount, 0).ToString(CultureInfo.InvariantCulture);

                // Empty text falls back to the two-decimal default.
                if (string.IsNullOrEmpty(decimalCount.Value))
                {
                    decimalCount.Value = JsGlobal.DefaultTwoDecimals;
                }
                else
                {
                    int r;

                    // Clamps a stored count above the bound, so 300 becomes "255". Text that is
                    // not a number, or that is 255 or less, stays as it is.
                    if (int.TryParse(decimalCount.Value, out r) && r > decimals)
                    {
                        decimalCount.Value = decimals.ToString();
                    }
                }

                // The CSS values are read with `GetValue`, while the other settings in this file
                // are read as attributes.
                css.Value = XmlHelper.GetValue(node, JsGlobal.Css);
                readonlyCss.Value = XmlHelper.GetValue(node, JsGlobal.ReadonlyCss);
                containerCss.Value = XmlHelper.GetValue(node, JsGlobal.ContainerCss);
                containerReadonlyCss.Value = XmlHelper.GetValue(node, JsGlobal.ContainerReadonlyCss);

                // One row per node matched by the arguments XPath, keyed by the same field names
                // as the table's columns so the rows bind to them.
                var list = new List<Dictionary<string, object>>();
                foreach (XmlNode n in node.SelectNodes(JsGlobal.Arguments_XPath))
                {
                    list.Add(new Dictionary<string, object>
                    {
                        { JsGlobal.ArgumentsName, XmlHelper.GetValue(n, JsGlobal.ArgumentsName) },
                        { JsGlobal.ArgumentsValue, XmlHelper.GetValue(n, JsGlobal.ArgumentsValue)}
                    });
                }

                // A non-empty condition description is added as a `SelectedIndex` row only if the
                // XML does not already define a row with that key; an existing row keeps its value
                // and the description is dropped.
                var sel = ExtractConditionDescription(node);

                if (!string.IsNullOrEmpty(sel))
                {
                    if (!list.Exists(x => (string)x[JsGlobal.ArgumentsName] == JsGlobal.SelectedIndex))
                    {
                        list.Add(new Dictionary<string, object>
                        {
                            { JsGlobal.ArgumentsName, JsGlobal.SelectedIndex },
                            { JsGlobal.ArgumentsValue, sel }
                        });
                    }
                }

                // Replaces the table data even when no argument nodes matched, giving an empty
                // list.
                arguments.DataList = list;

                addEmptyOptionToDdl.Value = XmlHelper.GetAttributeValue(node, JsGlobal.AddEmptyOptionToComboBox, false).ToString();
            }
            else
            {
                // With no configuration node the count still gets the two-decimal default, so the
                // field is never blank for a new element.
                decimalCount.Value = JsGlobal.DefaultTwoDecimals;
            }

            #endregion

            // All seven properties are appended in a fixed order after configuration; the table is
            // found again by its name in `SetReadOnlyMode`.
            this.Properties.Add(decimalCount);
            this.Properties.Add(css);
            this.Properties.Add(readonlyCss);
            this.Properties.Add(containerCss);
            this.Properties.Add(containerReadonlyCss);
            this.Properties.Add(arguments);
            this.Properties.Add(addEmptyOptionToDdl);
        }

        /// <summary>
        /// Extract condition description
        /// </summary>
        private string ExtractConditionDescription(XmlNode n)
        {
            // Builds a one-line text from the condition attributes, each part followed by a
            // separator, and returns an empty string when none is set.
            var desc = string.Empty;

            // Condition title
            var name = XmlHelper.GetAttributeValue(n, JsGlobal.ConditionsName);

            if (!string.IsNullOrEmpty(name))
            {
                // For example, name "A" with fields check "F" and border size 2 gives "A | ", then
                // "A |  F |", then "A |  F | 2".
                desc = name + " | ";
            }

            // Fields check
            var fieldsCheck = XmlHelper.GetAttributeValue(n, JsGlobal.ConditionsFieldsCheck);

            if (!string.IsNullOrEmpty(fieldsCheck))
            {
                desc += " " + fieldsCheck + " |";
            }

            var fieldCheck = XmlHelper.GetAttributeValue(n, JsGlobal.ConditionsFieldCheck);

            if (!string.IsNullOrEmpty(fieldCheck))
            {
                desc += " " + fieldCheck + " |";
            }

            var fieldValue = XmlHelper.GetAttributeValue(n, JsGlobal.ConditionsFieldValue);

            if (!string.IsNullOrEmpty(fieldValue))
            {
                desc += " " + fieldValue + " |";
            }

            // BorderMode
            var mode = XmlHelper.GetAttributeValue(n, JsGlobal.ConditionsBorderMode, BorderStyle.NotSet.ToString());

            // A missing border mode defaults to the `BorderStyle.NotSet` name, and both empty and
            // NotSet are left out, so only an explicit style shows up.
            if (!string.IsNullOrEmpty(mode) && !mode.Equals("NotSet"))
            {
                desc += " " + mode + " |";
            }

            // Size
            var size = XmlHelper.GetAttributeValue(n, JsGlobal.ConditionsBorderSize, 0);

            // A size of 0, including a missing attribute, is left out. The size part is the only
            // one added without a trailing separator.
            if (size != 0)
            {
                desc += " " + size + "";
            }

            return desc;
        }

        /// <summary>
        /// Adds the single orientation combo, built from the `RepeatDirection` enum; a missing
        /// attribute defaults to Vertical.
        /// </summary>
        private void LayoutProperties(ref int uid, XmlNode node)
        {
            #region Orientation

            // Options
            var orientationValue = PropertiesHelper.CreateComboBoxProperty(JsGlobal.RepeatDirection, Resources.RepeatDirection + JsGlobal.Param,
                JsGlobal.Layout, typeof(RepeatDirection), Qframework.Common.Properties.Resources.ResourceManager,
                uid++, ItemScope.Form);

            CreateExtendedProperty(orientationValue, JsGlobal.KeyBpmReadonlyProperty, JsGlobal.StringTrue, JsGlobal.RepeatDirection, Resources.RepeatDirectionDescription);

            // Without a node the combo keeps the factory's initial value.
            if (node != null)
            {
                // Orientation
                var orientation = GlobalizationHelper.ParseEnum<RepeatDirection>(XmlHelper.GetAttributeValue(node, JsGlobal.RepeatDirection, RepeatDirection.Vertical.ToString()));

                orientationValue.Value = orientation.ToString();
            }

            #endregion

            this.Properties.Add(orientationValue);
        }

        /// <summary>
        /// Create Behavior properties
        /// </summary>
        private void BehaviorProperties(ref int uid, XmlNode node)
        {
            #region AmPm

            // Both time-format flags default to false and are read as boolean attributes,
            // defaulting to false when missing.
            var amPm = PropertiesHelper.CreateBooleanProperty(JsGlobal.Amformat, Resources.IsAmPmFormat, JsGlobal.Behavior, uid++, ItemScope.Form, false);
            CreateExtendedProperty(amPm, JsGlobal.KeyBpmReadonlyProperty, JsGlobal.StringTrue, JsGlobal.Amformat, Resources.IsAmPmFormatDescription);

            #endregion

            #region Seconds

            var seconds = PropertiesHelper.CreateBooleanProperty(JsGlobal.ShowSeconds, Resources.DisplaySeconds, JsGlobal.Behavior, uid++, ItemScope.Form, false);
            // Display seconds has no tooltip, so an empty string is assigned.
            CreateExtendedProperty(seconds, JsGlobal.KeyBpmReadonlyProperty, JsGlobal.StringTrue, JsGlobal.ShowSeconds, string.Empty);

            #endregion

            #region Apply configuration

            // Without a node both flags keep their false defaults.
            if (node != null)
            {
                amPm.Value = XmlHelper.GetAttributeValue(node, JsGlobal.Amformat, false).ToString();
                seconds.Value = XmlHelper.GetAttributeValue(node, JsGlobal.ShowSeconds, false).ToString();
            }

            #endregion

            this.Properties.Add(amPm);
            this.Properties.Add(seconds);
        }

        /// <summary>
        /// Set the panel to read only mode
        /// </summary>
        public override void SetReadOnlyMode()
        {
            // Turns off both save actions, whatever the constructor set from `isReadOnly` and
            // `isNewElement`.
            this.AllowSave = false;
            this.AllowSaveAndClean = false;

            foreach (var p in this.Properties)
            {
                // This relies on the enum's ordering: any scope above `ReadOnly` is lowered to it,
                // and scopes at or below it, such as `None`, are left unchanged.
                if (p.Scope > ItemScope.ReadOnly)
                {
                    p.Scope = ItemScope.ReadOnly;
                }

                // The arguments table loses all custom actions and its three editable columns,
                // which are replaced by two HTML-formatted key and value columns. The cast assumes
                // the property with this name is a table model; anything else throws an invalid
                // cast exception.
                if (p.Name == JsGlobal.Attributes)
                {
                    var argumentsTable = (TablePropertyModel)p;
                    argumentsTable.CustomActions = new Dictionary<string, Dictionary<string, ItemActionModel>>();
                    argumentsTable.Columns.Clear();
                    argumentsTable.Columns.Add(new ColumnModel
                    {
                        Field = JsGlobal.ArgumentsName,
                        Title = Resources.Key,
                        Formatter = JsGlobal.Html
                    });

                    argumentsTable.Columns.Add(new ColumnModel
                    {
                        Field = JsGlobal.ArgumentsValue,
                        Title = Resources.Value,
                        Formatter = JsGlobal.Html
                    });
                }

                // Only complex checkboxes go on, because their dependent control is not in
                // `Properties` and would otherwise stay editable.
                if (!(p is BPMComplexCheckboxModel))
                {
                    continue;
                }

                var complexCheckbox = (p as BPMComplexCheckboxModel);

                // The date picker attached to the compare-with-today checkbox is lowered the same
                // way as top-level properties.
                if (complexCheckbox.Subcomponent != null && complexCheckbox.Subcomponent.Scope > ItemScope.ReadOnly)
                {
                    complexCheckbox.Subcomponent.Scope = ItemScope.ReadOnly;
                }
            }
        }

        #region Utils

        /// <summary>
        /// Create a Form group model
        /// </summary>
        private FormGroupModel CreateFormGroupModel(int uid, string name, string displayName)
        {
            // Sub-groups get the same last argument (false) as the Properties group itself.
            return new FormGroupModel(uid, name, displayName, false);
        }

        /// <summary>
        /// Create extended properties definition
        /// </summary>
        private void CreateExtendedProperty(PropertyModel property, string displayPropertyCondition, string displayPropertyValue, string configurationPath, string toolTip)
        {
            // The condition and value attributes are added independently, each only when
            // non-empty. For example, the CSS calls add neither and set only the configuration
            // path and the tooltip.
            string keyCondition = displayPropertyCondition;

            if (!string.IsNullOrEmpty(keyCondition))
            {
                property.HtmlAttributes.Add(new KeyValuePair<string, object>(JsGlobal.HtmlAttrExtentedPropertyCondition, keyCondition));
            }

            string keyvalue = displayPropertyValue;

            if (!string.IsNullOrEmpty(keyvalue))
            {
                property.HtmlAttributes.Add(new KeyValuePair<string, object>(JsGlobal.HtmlAttrExtentedPropertyValue, keyvalue));
            }

            if (!string.IsNullOrEmpty(configurationPath))
            {
                // The configuration key is prefixed with the extended properties path; an empty
                // key leaves the existing `ConfigurationPath` untouched.
                property.ConfigurationPath = JsGlobal.ExtendedPropertiesConfigurationPath + configurationPath;
            }

            // The tooltip is always assigned, so an empty argument clears any tooltip the factory
            // set.
            property.ToolTip = toolTip;
        }

        #endregion
    }
}
