namespace Fennorix.BPM.Mvc.Site
{
    /// <summary>
    /// The names the site's panels give their groups, properties and modules.
    /// </summary>
    public static partial class Constants
    {
        /// <summary>
        /// Placed between a column's name and its value: "Owner" + COLUMN_SEPARATOR + "admin" reads
        /// "Owner: admin".
        /// </summary>
        public const string COLUMN_SEPARATOR = ": ";
        /// <summary>
        /// All three hold "General". JsGlobal.GeneralGroupName takes its value from
        /// GENERAL_GROUP_NAMES.
        /// </summary>
        public const string GENERAL_GROUP_NAMES = "General";
        public const string GROUP_GENERAL = "General";
        public const string PROPERTIES_GENERAL_GROUP = "General";
        public const string PROPERTY_FILEFORMAT = "FileFormat";
        public const string PROPERTY_FIXMISSING = "FixMissing";
        public const string PROPERTY_IMPORT_RECORDS = "ImportRecords";
        public const string PROPERTY_UPDATE = "Update";
        public const string PROPERTY_VALUE_HEADER = "Name";
        public const string PROPERTY_ICON_IMPORT = "icon-import";

        public static class Characters
        {
            /// <summary>
            /// LeftPar + "2" + RightPar gives "(2)".
            /// </summary>
            public const string LeftPar = "(";
            public const string RightPar = ")";
        }

        public static partial class GroupName
        {
            /// <summary>
            /// GroupName, ModuleName and PropertyName are partial; Constants.Integrations adds more
            /// names to ModuleName and PropertyName.
            /// </summary>
            public const string GeneralInfo = "GeneralInfo";
            public const string Security = "Security";
        }

        public static partial class ModuleName
        {
            public const string GeneralInformation = "GeneralInformation";
            public const string Security = "Security";
        }

        public static partial class PropertyName
        {
            public const string CheckedOut = "CheckedOut";
            public const string Created = "Created";
            public const string Modified = "Modified";
            public const string NotifyChanges = "NotifyChanges";
            public const string Owner = "Owner";
            public const string PackageId = "PackageId";
            public const string Security = "Security";
        }
    }
}
