/*
 * Maps an integration type to the token service that handles it, and a service class name to its
 * configuration section key. The two switches must stay in step, because OAuthServiceBase finds
 * its section by passing its own runtime class name to GetConfigurationSectionName.
 */
using System;
using Fennorix.Common.Configuration;
using Fennorix.Common.Integrations;

namespace Fennorix.Steps.RunTime.Integrations.OAuth
{
    public static class OAuthIntegrationHelper
    {
        public static IOAuthService GetOAuthService(OAuthType integration)
        {
            switch (integration)
            {
                case OAuthType.GoogleDrive: return new GoogleDriveOAuthService();
                case OAuthType.Dropbox: return new DropboxOAuthService();
                // OneDrive falls through to SharePoint, so both get the Microsoft service.
                case OAuthType.OneDrive:
                case OAuthType.SharePoint: return new MicrosoftOAuthService();
            }

            // Any integration type not listed above throws.
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Matching is exact on the simple class name, so renaming a service class or subclassing
        /// one makes this throw for that class.
        /// </summary>
        public static string GetConfigurationSectionName(string serviceName)
        {
            switch (serviceName)
            {
                case "GoogleDriveOAuthService": return FennorixSystemConfiguration.GOOGLEDRIVE_OAUTH_CONFIG_KEY;
                case "DropboxOAuthService": return FennorixSystemConfiguration.DROPBOX_OAUTH_CONFIG_KEY;
                case "MicrosoftOAuthService": return FennorixSystemConfiguration.MICROSOFT_OAUTH_CONFIG_KEY;
            }

            throw new ArgumentOutOfRangeException();
        }
    }
}
