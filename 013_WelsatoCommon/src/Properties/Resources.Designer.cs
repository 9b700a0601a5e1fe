namespace Welsato.Common.Properties
{
    /// <summary>
    /// The assembly's resources, which name the tags and other enum values shown to the user; a value
    /// without an entry is shown by its own name.
    /// </summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Welsato.Common.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }
    }
}
