namespace Fennorix.SAM.Mvc.Site.Controllers
{
    /// <summary>
    /// The views the Settings controller names (the site's plain list and form views), and its replies' content type.
    /// </summary>
    public static class Constants
    {
        public static class Views
        {
            public const string TenantList = "_ListPanel";
            public const string Tenant = "_TenantPanel";
            public const string ToolSecurityConfiguration = "_ToolSecurityConfigurationPanel";
        }

        public static class MimeTypes
        {
            public const string Json = Qframework.Web.Mvc.ControllersHelper.MimeTypes.ApplicationJson;
        }
    }
}
