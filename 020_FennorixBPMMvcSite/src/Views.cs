namespace Fennorix.BPM.Mvc.Site
{
    /// <summary>
    /// The partial views the controllers render, by folder.
    /// </summary>
    public static partial class Views
    {
        public static class Package
        {
            /// <summary>
            /// A plain constant, unlike its siblings. Callers read it directly, not through a
            /// nested Name.
            /// </summary>
            public const string ExportPackagePanel = "~/Views/Package/ExportPackage.cshtml";

            /// <summary>
            /// Each nested class holds its view path in Name, read as
            /// Views.Package.AddPackage.Name.
            /// </summary>
            public static class AddPackage { public const string Name = "~/Views/Package/AddPackage.cshtml"; }

            public static class AddTemplate { public const string Name = "~/Views/Package/AddTemplate.cshtml"; }

            public static class ImportPackage { public const string Name = "~/Views/Package/ImportPackage.cshtml"; }

            public static class PackageHistory { public const string Name = "~/Views/Package/PackageHistory.cshtml"; }

            public static class PackageProperties { public const string Name = "~/Views/Package/PackageProperties.cshtml"; }
        }

        public static class Search
        {
            public static class GeneralSearch { public const string Name = "~/Views/Search/GeneralSearch.cshtml"; }
        }

        public static class Security
        {
            public static class SecuritySettings { public const string Name = "~/Views/Security/SecuritySettings.cshtml"; }
        }
    }
}
