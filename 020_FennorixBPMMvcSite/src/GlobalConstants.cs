namespace Fennorix.BPM.Mvc.Site
{
    /// <summary>
    /// Content types, module names and the file extensions of exported packages.
    /// </summary>
    public static class GlobalConstants
    {
        public const string JsonContentType = "application/json";
        public const string XmlContentType = "application/xml";
        public const string GZIPMimeType = "application/gzip";
        public const string GraphDesignModuleName = "GraphDesign";

        public static class ExtensionNames
        {
            public const string PackageExtension = ".QPKG";
            public const string PackageExtensionLowercase = ".qpkg";
            public const string TemplateExtension = ".QTPL";
            public const string TemplateExtensionLowercase = ".qtpl";
            public const string TemplateVersionExtension = ".QTPV";
            public const string BPMNExtension = ".bpmn";
            public const string GzExtension = ".gz";
        }
    }

    /// <summary>
    /// The extensions an imported file may have.
    /// </summary>
    public static class ConfigurationNames
    {
        public const string PackageExtension = ".QPKG";
        public const string TemplateExtension = ".QTPL";
        public const string TemplatePackageExtension = ".QTPK";
        public const string CSPackageExtension = ".CSPKG";
        public const string BpmnExtension = ".bpmn";
    }

    /// <summary>
    /// The names of the site's own property panels' items, groups and icons.
    /// </summary>
    public static class BPMVisualTranslations
    {
        public const string AgentCreateParentPackage = "CreateParentPackage";
        public const string BoxValues = "boxValues";
        public const string Description = "Description";
        public const string General = "General";
        public const string Name = "Name";
        public const string PackageIcon = "icon-package";
        public const string Packages = "Packages";
        public const string ParentPackageItem = "ContainerId";
        public const string ParentPackagesActionSuffix = "/GetParentPackages";
        public const string SolutionTree = "SolutionTree";
        public const string TempId = "TemplatePatternId";
        public const string Templates = "Templates";
        public const string WandIcon = "icon-wand";
    }

    /// <summary>
    /// The groups and columns of the search panel.
    /// </summary>
    public static partial class ResourceName
    {
        public const string AdvancedSearch = "AdvancedSearch";
        public const string Location = "Location";
        public const string OpType = "OpType";
        public const string Query = "Query";
        public const string SearchResults = "SearchResults";
        public const string SelectLookIn = "SelectLookIn";
        public const string Uuid = "Uuid";
    }

    /// <summary>
    /// The names of the groups and headers of the site's settings panels.
    /// </summary>
    public static partial class GlobalizationKeys
    {
        public const string Configuration = "Configuration";
        public const string ToolConfigHeader = "ToolConfigHeader";
    }
}
