namespace Fennorix.GARVAVIK.Mvc.Site
{
    /// <summary>
    /// The icons of the site's panel headers.
    /// </summary>
    public static class IconClasses
    {
        public const string User = "fa-user";
        public const string Group = "fa-users";
        public const string Network = "fa-sitemap";
    }
}
