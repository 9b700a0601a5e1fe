using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Provider;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.Mvc
{
    /// <summary>
    /// Class of providefunction that returns information about the provider
    /// </summary>
    public static class ProviderInfo
    {
        /// <summary>
        /// Gets the profile data.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="sessionManager">The session manager.</param>
        public static ProfileRequestResponse GetProfileData(ProfileRequest request, SessionManagerBase sessionManager)
        {
            // Guest sessions are routed to a separate back-end action, so the same request type
            // serves both guests and signed-in providers; only the action name differs.
            var action = sessionManager.IsGuest ? "GetGuestProfileData" : "GetProfileData";
            return sessionManager.Connector.Put<ProfileRequestResponse>(action, request);
        }

        /// <summary>
        /// Updates the profile data.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="sessionManager">The session manager.</param>
        public static void UpdateProfileData(ProfileRequestResponse request, SessionManagerBase sessionManager)
        {
            // The response body is discarded; any failure surfaces only through what the connector
            // throws.
            sessionManager.Connector.Post<VoidResponse>("UpdateProfileData", request);
        }
    }
}
