using System.Collections.Specialized;
using System.Configuration;

namespace Qframework.Web.Mvc
{
    /// <summary>
    /// Site settings outside appSettings.
    /// </summary>
    public static class WebPropertiesHelper
    {
        public const string CustomConfigSectionName = "customConfig";

        /// <summary>
        /// The key/value pairs of the customConfig section (a NameValueSectionHandler); empty when
        /// the site declares none, so a missing key reads as null.
        /// </summary>
        public static NameValueCollection CustomConfig
        {
            get { return ConfigurationManager.GetSection(CustomConfigSectionName) as NameValueCollection ?? new NameValueCollection(); }
        }
    }
}
