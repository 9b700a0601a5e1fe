namespace Fennorix.BusinessLayer.Models.Properties
{
    /// <summary>
    /// The models' strings, which the sites' pages and resource scripts read.
    /// </summary>
    public partial class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Fennorix.BusinessLayer.Models.Properties.Resources", typeof(Resources).Assembly));

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string OrganizationName => ResourceManager.GetString("OrganizationName", Culture);

        public static string UrlDomainForTenant => ResourceManager.GetString("UrlDomainForTenant", Culture);
    }
}
