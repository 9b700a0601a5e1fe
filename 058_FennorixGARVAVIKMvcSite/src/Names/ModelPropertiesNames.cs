namespace Fennorix.GARVAVIK.Mvc.Site
{
    /// <summary>
    /// The names of the directory explorer's form fields.
    /// </summary>
    public static class ModelPropertiesNames
    {
        public const string Name = "Name";
        public const string Id = "Id";
        public const string NodeId = "NodeId";
        public const string DirectoryExplorer = "DirectoryExplorer";
        public const string UserSelection = "UserSelection";
        public const string Update = "Update";
    }
}
