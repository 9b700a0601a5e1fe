namespace Fennorix.Web.Services.Properties
{
    /// <summary>
    /// The ASMX services' messages.
    /// </summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Fennorix.Web.Services.Properties.Resources", typeof(Resources).Assembly));

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string InvalidLogon => ResourceManager.GetString("InvalidLogon", Culture);

        public static string MemberNotFound => ResourceManager.GetString("MemberNotFound", Culture);
    }
}
