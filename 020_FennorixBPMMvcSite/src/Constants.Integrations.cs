namespace Fennorix.BPM.Mvc.Site
{
    /// <summary>
    /// The names the data sources' and component integrations' panels give their groups, properties and modules.
    /// </summary>
    public static partial class Constants
    {
        public static partial class ModuleName
        {
            public const string Parameters = "BPSiteParameterProperties";
            public const string Result = "Result";
        }

        public static partial class PropertyName
        {
            public const string Name = "Name";
            public const string QueryResult = "QueryResult";
            public const string Type = "ParamType";
            public const string Username = "Password";
            public const string ConfirmPassword = "ConfirmPassword";
        }
    }

    public static partial class ResourceName
    {
        /// <summary>
        /// These classes sit outside Constants, so they are written as ResourceName.General rather
        /// than Constants.ResourceName.General.
        /// </summary>
        public const string General = "General";
        public const string Headers = "Headers";
    }

    public static partial class GlobalizationKeys
    {
        public const string WEBSERVICEURL = "WebServiceUrl";
    }

    /// <summary>
    /// The names of the connection properties' selection of the data sources' panels.
    /// </summary>
    public static class Names
    {
        /// <summary>
        /// Same string as ParameterNames.ApplicationParametermodelPropertyName; the two are
        /// separate constants and must be kept equal by hand.
        /// </summary>
        public const string ApplicationParameterIdProperty = "ApplicationParameterId";
        /// <summary>
        /// UseParameter and CustomDefinition are the values the ConnectionPropertiesSelectionType
        /// property may take.
        /// </summary>
        public const string ConnectionPropertiesUseParameter = "UseParameter";
        public const string ConnectionPropertiesCustomDefinition = "CustomDefinition";
    }

    public static class ParameterNames
    {
        public const string ApplicationParametermodelPropertyName = "ApplicationParameterId";
    }

    public static class ButtonNames
    {
        public const string Configure = "Configure";
    }

    public static class ModuleNames
    {
        public const string DatasourceButtonsModuleName = "DatasourceButtons";
    }

    public static class PropertyNames
    {
        public const string ConnectionPropertiesSelectionType = "ConnectionPropertiesSelectionType";
    }
}
