namespace Fennorix.Mvc.Site.Helpers
{
    /// <summary>
    /// The names of the sites' client modules that their panels are tied to.
    /// </summary>
    public static class UrlHelperExtension
    {
        public const string UserModuleName = "userExtendedProperties";
    }
}
