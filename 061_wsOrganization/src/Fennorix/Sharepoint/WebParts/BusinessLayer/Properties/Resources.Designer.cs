namespace Fennorix.Sharepoint.WebParts.BusinessLayer.Properties
{
    /// <summary>
    /// The web parts' messages.
    /// </summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Fennorix.Sharepoint.WebParts.BusinessLayer.Properties.Resources", typeof(Resources).Assembly));
    }
}
