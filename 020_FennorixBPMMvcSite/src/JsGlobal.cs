namespace Fennorix.BPM.Mvc.Site
{
    /// <summary>
    /// The names the data domain panel shares with the site's scripts: its module, groups and
    /// properties (a data domain's members), the attributes of its configuration XML and the
    /// HTML attributes that show one property on another's value.
    /// </summary>
    public static class JsGlobal
    {
        public const string TabActions = "BPSitePropertiesTemplateDataDomain";
        public const string PropName = "Name";
        public const string ConfigurationActive = "bpmnTemplateDataDomain";
        public const string Param = ":";
        /// <summary>
        /// Lowercase, unlike bool.ToString, which gives "True" and "False".
        /// </summary>
        public const string StringTrue = "true";
        public const string StringFalse = "false";
        public const string Html = "html";
        public const string FaTrashO = "fa-trash-o";
        public const string FaPlus = "fa-plus";
        public const string Configure = "configure";
        public const string ModuleConfigAdd = "Add";
        public const string ModuleConfigDelete = "Delete";
        public const string ActionBar = "ActionBar";
        public const string KeyBpmReadonlyProperty = "ControlType";
        public const string KeyBpmApplyConfig = "DataType";
        /// <summary>
        /// These two data- attributes go together on a property shown on another's value: one holds
        /// the condition, the other holds the value that shows it.
        /// </summary>
        public const string HtmlAttrExtentedPropertyCondition = "data-extended-property-condition";
        public const string HtmlAttrExtentedPropertyValue = "data-extended-property-value";
        /// <summary>
        /// The trailing slash lets a child name append directly:
        /// ExtendedPropertiesConfigurationPath + MaxLength gives "Configuration/MaxLength".
        /// </summary>
        public const string ExtendedPropertiesConfigurationPath = "Configuration/";
        public const string DefaultTwoDecimals = "2";

        public const string Properties = "Properties";
        /// <summary>
        /// Takes Constants.GENERAL_GROUP_NAMES, so both change together.
        /// </summary>
        public const string GeneralGroupName = Constants.GENERAL_GROUP_NAMES;
        public const string Behavior = "Behavior";
        public const string Layout = "Layout";
        public const string Format = "Format";
        public const string Restrictions = "Restrictions";

        public const string ItemType = "ItemType";
        public const string ControlType = "ControlType";
        public const string DataType = "DataType";
        public const string DataSource = "DataSource";
        public const string DataSourceType = "DataSourceType";
        public const string DataSourceConfiguration = "DataSourceConfiguration";

        public const string Configuration = "Configuration";
        public const string MaxLength = "MaxLength";
        public const string MinValue = "MinValue";
        public const string MaxValue = "MaxValue";
        public const string RegularExpression = "RegularExpression";
        public const string FormatErrorMessage = "FormatErrorMessage";
        public const string SpecialMode = "SpecialMode";
        public const string DateCompareOperator = "DateCompareOperator";
        public const string ComparedateWithToday = "CompareDateWithToday";
        public const string ComparedateCustom = "CompareDateCustom";
        public const string DateDecision = "DateDecision";
        public const string DecimalCount = "DecimalCount";
        public const string Css = "Css";
        public const string ReadonlyCss = "ReadonlyCss";
        public const string ContainerCss = "ContainerCss";
        public const string ContainerReadonlyCss = "ContainerReadonlyCss";
        public const string Attributes = "Attributes";
        public const string Arguments = "Arguments";
        /// <summary>
        /// A relative XPath to each Argument under Arguments. ArgumentsName, ArgumentsValue and
        /// ArgumentsSelected name its attributes.
        /// </summary>
        public const string Arguments_XPath = "Arguments/Argument";
        public const string ArgumentsName = "Name";
        public const string ArgumentsValue = "Value";
        public const string ArgumentsSelected = "Selected";
        public const string SelectedIndex = "SelectedIndex";
        public const string AddEmptyOptionToComboBox = "AddEmptyOptionToComboBox";
        public const string EmptyOption = "EmptyOption";
        public const string RepeatDirection = "RepeatDirection";
        public const string Amformat = "AmFormat";
        public const string ShowSeconds = "ShowSeconds";

        public const string ConditionsName = "ConditionName";
        public const string ConditionsFieldsCheck = "FieldsCheck";
        public const string ConditionsFieldCheck = "FieldCheck";
        public const string ConditionsFieldValue = "FieldValue";
        public const string ConditionsBorderMode = "BorderMode";
        public const string ConditionsBorderSize = "BorderSize";
    }
}
