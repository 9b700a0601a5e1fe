namespace Fennorix.Common
{
    /// <summary>
    /// The names the template parameter panel gives its module, groups and properties (a
    /// parameter's members) and its configure button.
    /// </summary>
    public static partial class Constants
    {
        public const string TEMPLATE_PARAMETER_CORE = "BPSitePropertiesTemplateParameter";
        public const string NAME_PROPERTY = "Name";
        public const string TEMPLATE_PARAMETER_ICON_CLASS = "bpmnTemplateParameter";
        public const string TEMPLATE_PARAMETER_CONFIGURATION_CORE = "TemplateParameterProperties";
        public const string TEMPLATE_PARAMETER_TYPE_CORE = "ItemType";
        public const string PARAMETER_TYPE_CORE = "ParameterType";
        public const string PARAMETERCONFIGURATION_CORE = "ParameterConfiguration";
        public const string ADVANCED_GROUP = "Advanced";
        public const string ID_CORE = "Configure";
        public const string BUTTON_ACCENT_CORE = "btn-accent";
        public const string BUTTON_ICON_CLASS_WITH_TEXT_CORE = "fa fa-cog";
        public const string BUTTON_ICON_CLASS_WITHOUT_TEXT_CORE = "fa fa-cog";
    }
}
