namespace Fennorix.GARVAVIK.Mvc.Site
{
    /// <summary>
    /// The client events the site's tables raise.
    /// </summary>
    public static class Events
    {
        public const string ChangeEventDirectoryExplorerDoubleClick = "ChangeEventDirectoryExplorerDoubleClick";
        public const string ChangeEventDirectoryExplorerRowSelection = "ChangeEventDirectoryExplorerRowSelection";
    }
}
