using System.Text.RegularExpressions;

namespace Fennorix.Common
{
    /// <summary>
    /// The names the template panels give their items, and the tags of a tokenizer.
    /// </summary>
    public static partial class Constants
    {
        public const string NOTIFY_ERROR_FLOWS_CORE = "NotifyErrorFlows";
        public const string PRODUCTION_VERSION_CORE = "ProductionVersionId";
        public const string PROPERTIES_GENERAL_GROUP = "General";
        public const string REQUIRES_PRODUCTION_VERSIONS_CORE = "Package/GetTemplateVersionsOfTemplate";
        public const string TEMPLATE_PROPERTIES_CORE = "BPTemplateProperties";
        public const string TEMPLATE_PROPERTIES_ICON_CLASS = "bpmnTemplate";

        /// <summary>
        /// A tag that names an item, `{kind:name}`: `D` a data item, `T` a template parameter.
        /// </summary>
        public static readonly Regex COMPLEX_TAGS_REGEX = new Regex(@"^\{(?<left>\w+):(?<right>.+)\}$", RegexOptions.Compiled);
    }
}
