namespace Fennorix.GARVAVIK.Mvc.Site
{
    /// <summary>
    /// The client modules of the site's panels.
    /// </summary>
    public static class Modules
    {
        public const string DirectoryExplorer = "GARVAVIKDirectoryExplorer";
    }
}
