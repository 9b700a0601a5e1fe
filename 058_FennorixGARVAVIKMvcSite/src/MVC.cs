namespace Fennorix.GARVAVIK.Mvc.Site
{
    /// <summary>
    /// The view names the controllers take from the site's generated view list.
    /// </summary>
    public static class MVC
    {
        /// <summary>
        /// Full virtual paths let the views be found without the view engine's search; keep them in
        /// step with the files under Views/Settings/Partials.
        /// </summary>
        public static class Settings
        {
            public static class Views
            {
                public static class Partials
                {
                    public const string _PermissionAudit = "~/Views/Settings/Partials/_PermissionAudit.cshtml";
                    public const string _ToolSecurityConfigurationPartial = "~/Views/Settings/Partials/_ToolSecurityConfigurationPartial.cshtml";
                    public const string _ChangeTimeZone = "~/Views/Settings/Partials/_ChangeTimeZone.cshtml";
                    public const string _DefaultUserProperties = "~/Views/Settings/Partials/_DefaultUserProperties.cshtml";
                }
            }
        }
    }
}
