namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// The fields of the services status table's rows (the system admin site's ServiceStatusListPanel).
    /// </summary>
    public partial class ColumnModel
    {
        /// <summary>
        /// These strings must equal the field names of the row objects the table is given.
        /// </summary>
        public const string IdColumnName = "Id";
        public const string ServiceColumnName = "Service";
        public const string LocationColumnName = "Location";
        public const string StatusColumnName = "Status";
        public const string ResponseColumnName = "Response";
        public const string ActionsColumnName = "Actions";
        /// <summary>
        /// The hidden names go in the row data without a visible column.
        /// </summary>
        public const string ServiceIdHiddenColumnName = "ServiceId";
        public const string ConnectionPortHiddenColumnName = "ConnectionPort";
        public const string ServicePathHiddenColumnName = "ServicePath";
        public const string ConnectionProtocolHiddenColumnName = "ConnectionProtocol";
        public const string ServiceNamespaceHiddenColumnName = "ServiceNamespace";
    }
}
