namespace Fennorix.BPM.Mvc.Site
{
    /// <summary>
    /// The field, column and formatter names the designer's tabs and panels give their tables; a row's
    /// keys are its columns' fields.
    /// </summary>
    public static class StringConstants
    {
        public const string Center = "center";
        public const string ContainerId = "ContainerId";
        public const string ControlType = "ControlType";
        public const string Data = "Data";
        public const string DataDomainId = "DataDomainId";
        public const string DataDomainName = "DataDomainName";
        public const string DataDomains = "DataDomains";
        /// <summary>
        /// DataSourceConfigXml and DataSourceConfiguration are different fields;
        /// JsGlobal.DataSourceConfiguration has the latter's value.
        /// </summary>
        public const string DataSourceConfigXml = "DataSourceConfigXml";
        public const string DataSourceConfiguration = "DataSourceConfiguration";
        public const string DataSourceType = "DataSourceType";
        public const string DataType = "DataType";
        /// <summary>
        /// The *Formatter and IntegerEnumerableSorter entries name a column's formatter or sorter,
        /// not a field, so no row carries them as keys.
        /// </summary>
        public const string DataTypeColumnFormatter = "DataTypeColumnFormatter";
        public const string DefaultValue = "DefaultValue";
        public const string DefaultValueForNewInstance = "DefaultValueForNewInstance";
        public const string DefaultValues = "DefaultValues";
        public const string Description = "Description";
        public const string EllipsisColumnFormatter = "EllipsisColumnFormatter";
        public const string EventHandlers = "EventHandlers";
        public const string ExecuteInTransaction = "ExecuteInTransaction";
        public const string GroupName = "GroupName";
        public const string HandlerInfo = "HandlerInfo";
        public const string HandlerType = "HandlerType";
        public const string HandlerTypeFormatter = "HandlerTypeFormatter";
        public const string HasProductionVersion = "HasProductionVersion";
        public const string Id = "Id";
        public const string IntegerEnumerableSorter = "IntegerEnumerableSorter";
        public const string Integrations = "Integrations";
        public const string IsArray = "IsArray";
        public const string ItemType = "ItemType";
        public const string Label = "Label";
        public const string LineBlock = "LineBlock";
        public const string MaxLength = "MaxLength";
        public const string MaxValue = "MaxValue";
        public const string MinValue = "MinValue";
        /// <summary>
        /// Constants.NAME_PROPERTY and JsGlobal.PropName hold the same "Name" as separate
        /// constants.
        /// </summary>
        public const string Name = "Name";
        public const string OperationVersions = "OperationVersions";
        public const string OrderRule = "Order";
        public const string Parameters = "Parameters";
        public const string ProductionOperationName = "ProductionOperationName";
        public const string SelectFormatter = "SelectFormatter";
        public const string SelectTrueFalseFormatter = "SelectTrueFalseFormatter";
        public const string Sixty = "60";
        public const string TabOrder = "TabOrder";
        public const string ToolTip = "ToolTip";
        public const string UpdateUrl = "UpdateUrl";
    }
}
