using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Web;
using System.Web.Configuration;

namespace Qframework.Web.Mvc
{
    /// <summary>
    /// Texts and addresses the sites' pages share.
    /// </summary>
    public static class WebUtilities
    {
        public const int LargeTextMaxLength = 256;
        private const string DefaultTheme = "Default";

        private static readonly List<ResourceManager> ResourceManagers = new List<ResourceManager>
        {
            Properties.Resources.ResourceManager,
            Qframework.Web.Shared.Resources.Properties.Resources.ResourceManager
        };

        /// <summary>
        /// Adds a site's resources to those GetTranslatedMessage searches, ahead of the framework's.
        /// </summary>
        public static void AddResourceManager(ResourceManager resourceManager)
        {
            lock (ResourceManagers)
            {
                if (!ResourceManagers.Contains(resourceManager))
                {
                    ResourceManagers.Insert(0, resourceManager);
                }
            }
        }

        /// <summary>
        /// The text of the key in the current UI culture; the key itself when no resources hold it.
        /// </summary>
        public static string GetTranslatedMessage(this string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return key;
            }

            lock (ResourceManagers)
            {
                foreach (var resourceManager in ResourceManagers)
                {
                    try
                    {
                        var text = resourceManager.GetString(key, CultureInfo.CurrentUICulture);
                        if (text != null)
                        {
                            return text;
                        }
                    }
                    catch (MissingManifestResourceException)
                    {
                    }
                }
            }

            return key;
        }

        /// <summary>
        /// The text cut to LargeTextMaxLength characters with an ellipsis.
        /// </summary>
        public static string TruncateLargeText(string text)
        {
            if (string.IsNullOrEmpty(text) || text.Length <= LargeTextMaxLength)
            {
                return text;
            }

            return text.Substring(0, LargeTextMaxLength) + "...";
        }

        /// <summary>
        /// The address of a file of the site's theme (appSetting Theme, else Default).
        /// </summary>
        public static string GetThemeRelativeUrl(string path)
        {
            var theme = WebConfigurationManager.AppSettings["Theme"];
            return VirtualPathUtility.ToAbsolute("~/Content/Themes/" + (string.IsNullOrEmpty(theme) ? DefaultTheme : theme) + "/" + path.TrimStart('/'));
        }
    }
}
