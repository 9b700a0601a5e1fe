namespace Fennorix.Web.Mvc.Site.Helpers
{
    /// <summary>
    /// What a push subscription records of the browser that makes it.
    /// </summary>
    public static class NotificationHelper
    {
        /// <summary>
        /// The operating system a user agent names (the first known one), else "Other".
        /// </summary>
        public static string GetOperativeSystem(string userAgent)
        {
            foreach (var system in new[] { "Android", "iPhone", "iPad", "Windows", "Mac OS", "Linux" })
                if (userAgent != null && userAgent.Contains(system))
                    return system;
            return "Other";
        }
    }
}
