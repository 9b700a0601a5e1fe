namespace Fennorix.Common
{
    /// <summary>
    /// The field, module and action names the system admin site's panels and scripts share.
    /// </summary>
    public static partial class Constants
    {
        public static class SystemParameters
        {
            /// <summary>
            /// The panels and scripts look these up by the literal strings, so renaming a value
            /// breaks every lookup that uses the old one.
            /// </summary>
            public const string Name = "Name";
            public const string DisplayName = "DisplayName";
            public const string Section = "Section";
            public const string ParameterValue = "ParameterValue";
            public const string DefaultValue = "DefaultValue";
            public const string UseDefaultValue = "UseDefaultValue";
            public const string IsCustom = "IsCustom";
            public const string IsEditable = "IsEditable";
            public const string IsFromFile = "IsFromFile";
            public const string Status = "Status";
            public const string Information = "Information";
        }

        public static class Actions
        {
            public const string TOOLBAR = "Toolbar";
        }

        public static class PropertiesName
        {
            public const string Type = "Type";
        }

        public static class BusinessEntityClassName
        {
            /// <summary>
            /// This has the same text as Modules.SystemParameter, but the two are separate
            /// constants and can be changed apart.
            /// </summary>
            public const string SystemParameter = "SystemParameter";
        }

        public static class Modules
        {
            public const string SystemParameter = "SystemParameter";
        }
    }
}
