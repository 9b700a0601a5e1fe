/*
 * Maps OAuthType values to fixed controller-name and tool-name strings, and parses text back into
 * an OAuthType. Each method is an independent static switch or parse with no shared state. Values
 * without a case throw ArgumentOutOfRangeException, and text that can't be parsed throws
 * InvalidCastException.
 */
using System;

namespace Fennorix.Common.Integrations.Helpers
{
    public static class OAuthHelper
    {
        public static string GetControllerName(OAuthType oAuthIntegrationType)
        {
            switch (oAuthIntegrationType)
            {
                case OAuthType.GoogleDrive:
                    return "GoogleDriveIntegration";

                case OAuthType.Dropbox:
                    return "DropboxIntegration";

                case OAuthType.OneDrive:
                    return "OneDriveIntegration";

                case OAuthType.Outlook:
                    return "OutlookIntegration";

                // Reached by SharePoint and by any integer cast to OAuthType that isn't a member.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static string GetToolName(OAuthType oAuthIntegrationType)
        {
            switch (oAuthIntegrationType)
            {
                case OAuthType.GoogleDrive:
                    return "Google";

                case OAuthType.Dropbox:
                    return "Dropbox";

                // OneDrive and Outlook both return "Microsoft", so the tool name alone can't tell
                // them apart.
                case OAuthType.OneDrive:
                case OAuthType.Outlook:
                    return "Microsoft";

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static OAuthType GetOAuthIntegrationType(string property)
        {
            // The parse is case-sensitive and also accepts numeric text. For example, "2" gives
            // OneDrive, while "9" succeeds with an undefined value that both mapping methods then
            // reject. Null fails and throws.
            if (!Enum.TryParse(property, out OAuthType result))
            {
                throw new InvalidCastException();
            }

            return result;
        }
    }
}
