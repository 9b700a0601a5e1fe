using System;
using System.Xml;
using Qframework.Common.Configuration;

namespace Fennorix.Common.Configuration
{
    /// <summary>
    /// The system configuration with per-tenant parameters, read through the accessor the host
    /// initializes.
    /// </summary>
    public class FennorixSystemConfiguration : SystemConfiguration
    {
        public const string CLIENT_ID_CONFIG_KEY = "ClientId";
        public const string CLIENT_SECRET_CONFIG_KEY = "ClientSecret";
        public const string MICROSOFT_OAUTH_CONFIG_KEY = "MicrosoftOAuth";
        public const string GOOGLEDRIVE_OAUTH_CONFIG_KEY = "GoogleDriveOAuth";
        public const string DROPBOX_OAUTH_CONFIG_KEY = "DropboxOAuth";

        /// <summary>
        /// This hides the base Instance rather than overriding it. Code that reads Instance through
        /// SystemConfiguration does not reach this property.
        /// </summary>
        public static new FennorixSystemConfiguration Instance { get; } = new FennorixSystemConfiguration();

        private static IFennorixSystemConfigurationAccessor TenantAccessor
        {
            // The cast throws InvalidCastException when the host's accessor does not implement the
            // tenant interface.
            get { return (IFennorixSystemConfigurationAccessor)Accessor; }
        }

        public bool GetSystemParameterBool(string name, Guid tenantId, bool defaultValue)
        {
            return TenantAccessor.GetSystemParameterBool(name, tenantId, defaultValue);
        }

        public int GetSystemParameterInt(string name, Guid tenantId, int defaultValue)
        {
            return TenantAccessor.GetSystemParameterInt(name, tenantId, defaultValue);
        }

        /// <summary>
        /// A URL parameter, always ending with a slash so paths can be appended.
        /// </summary>
        public string GetSystemParameterUrl(string name, Guid tenantId, string defaultValue)
        {
            string url = TenantAccessor.GetSystemParameterString(name, tenantId, defaultValue);
            // Null or empty comes back unchanged. Otherwise "x/y" becomes "x/y/", while "x/y/"
            // stays as it is. The comparison is ordinal, so only a trailing '/' counts, not a
            // backslash.
            return string.IsNullOrEmpty(url) || url.EndsWith("/", StringComparison.Ordinal) ? url : url + "/";
        }
    }
}
