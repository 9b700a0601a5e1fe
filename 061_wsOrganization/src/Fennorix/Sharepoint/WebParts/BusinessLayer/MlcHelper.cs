using System.Globalization;
using Fennorix.Sharepoint.WebParts.BusinessLayer.Properties;

namespace Fennorix.Sharepoint.WebParts.BusinessLayer
{
    /// <summary>
    /// The web parts' messages in the user's language.
    /// </summary>
    public static class MlcHelper
    {
        public static string GetMessage(string key, string language)
        {
            // An empty language means the current UI culture; an unknown culture name throws
            // CultureNotFoundException.
            var culture = string.IsNullOrEmpty(language) ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(language);
            // A missing key returns the key itself.
            return Resources.ResourceManager.GetString(key, culture) ?? key;
        }
    }
}
