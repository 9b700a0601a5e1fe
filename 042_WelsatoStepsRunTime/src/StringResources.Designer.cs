namespace Welsato.Steps.RunTime
{
    /// <summary>
    /// The strings of the Welsato steps (StringResources.resx).
    /// </summary>
    internal static class StringResources
    {
        private static System.Resources.ResourceManager resourceManager;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                    resourceManager = new System.Resources.ResourceManager("Welsato.Steps.RunTime.StringResources", typeof(StringResources).Assembly);
                return resourceManager;
            }
        }

        internal static string FileAttachedNotFound
        {
            get { return ResourceManager.GetString("FileAttachedNotFound"); }
        }

        internal static string ParentDossierCannotBeRetrieved
        {
            get { return ResourceManager.GetString("ParentDossierCannotBeRetrieved"); }
        }
    }
}
