namespace Fennorix.BusinessLayer.Models.Properties
{
    /// <summary>
    /// The new tenant form's labels (the system admin site's CreateTenantPanel).
    /// </summary>
    public partial class Resources
    {
        /// <summary>
        /// Each label is the resource string with the same name, in Culture. The lookup returns
        /// null if the resource has no such name.
        /// </summary>
        public static string Language => ResourceManager.GetString("Language", Culture);

        public static string Login => ResourceManager.GetString("Login", Culture);

        public static string UserName => ResourceManager.GetString("UserName", Culture);

        public static string WebServerName => ResourceManager.GetString("WebServerName", Culture);

        public static string WebSiteVirtualDirectoryName => ResourceManager.GetString("WebSiteVirtualDirectoryName", Culture);
    }
}
