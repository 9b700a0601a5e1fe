/*
 * Shared strings: the service-account credential type and token endpoint that GoogleClient uses,
 * plus the conference solution type that RequestBuilder uses for Meet links.
 */
namespace Fennorix.Integrations.Google
{
    public static class GoogleConstants
    {
        public static string GoogleConnectionSecrets = "GoogleConnectionSecrets.json";

        /// <summary>
        /// Conference solution type for a Google Meet link in a conference create request.
        /// </summary>
        public static string MeetConferenceSolutionKey = "hangoutsMeet";

        public static string AuthProviderCertUrl = "https://www.googleapis.com/oauth2/v1/certs";

        public static string UniverseDomain = "googleapis.com";

        public static string TokenUri = "https://oauth2.googleapis.com/token";
        public static string ServiceAccount = "service_account";
    }
}
