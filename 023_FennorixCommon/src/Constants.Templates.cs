namespace Fennorix.Common
{
    /// <summary>
    /// The names the template properties panel gives its items.
    /// </summary>
    public static partial class Constants
    {
        public const string NOTIFY_ERROR_FLOWS_CORE = "NotifyErrorFlows";
        public const string PRODUCTION_VERSION_CORE = "ProductionVersionId";
        public const string PROPERTIES_GENERAL_GROUP = "General";
        public const string REQUIRES_PRODUCTION_VERSIONS_CORE = "Package/GetTemplateVersionsOfTemplate";
        public const string TEMPLATE_PROPERTIES_CORE = "BPTemplateProperties";
        public const string TEMPLATE_PROPERTIES_ICON_CLASS = "bpmnTemplate";
    }
}
