namespace Fennorix.Mvc.Site.Helpers
{
    /// <summary>
    /// A site's URLs named by the type of the module (controller) that serves them.
    /// </summary>
    public static class Urls
    {
        /// <summary>
        /// The action's URL under the module: "{module}/{action}", relative to the site.
        /// </summary>
        public static string Action<TModule>(string actionName)
        {
            return typeof(TModule).Name + "/" + actionName;
        }
    }
}
