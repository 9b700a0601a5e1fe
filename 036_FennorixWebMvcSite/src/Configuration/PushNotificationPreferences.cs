/*
 * Reads and stores the current user's push notification preference in the ASP.NET profile under
 * one key. Both methods act only when personalization is enabled and a profile exists. Otherwise a
 * read returns the enum's default value and a write does nothing.
 */
using Fennorix.Common;
using System.Web;
using System.Web.Profile;

namespace Fennorix.Web.Mvc.Site.Configuration
{
    /// <summary>
    /// Manages push notification preferences based on <see cref="PushNotificationPreference"/> for each user.
    /// </summary>
    public class PushNotificationPreferences
    {
        private const string PushNotificationPreferenceKey = "PushNotificationPreference";

        /// <summary>
        /// Gets existing push notification preference.
        /// </summary>
        /// <returns></returns>
        public static PushNotificationPreference GetPushNotificationPreference()
        {
            // default(PushNotificationPreference) is the enum's zero value, returned when
            // personalization is off or there is no profile.
            var preference = default(PushNotificationPreference);

            ProfileBase profile = HttpContext.Current.Profile;

            if (Fennorix.Mvc.Configuration.SiteConfigurationSection.GetConfig().EnablePersonalization && profile != null)
            {
                preference = (PushNotificationPreference)profile.GetPropertyValue(PushNotificationPreferenceKey);
            }

            return preference;
        }

        public static void SetPushNotificationPreference(PushNotificationPreference pushNotificationPreference)
        {
            ProfileBase profile = HttpContext.Current.Profile;

            if (Fennorix.Mvc.Configuration.SiteConfigurationSection.GetConfig().EnablePersonalization && profile != null)
            {
                // Stored as the enum's integer value, and Save persists the profile straight away.
                profile[PushNotificationPreferenceKey] = (int)pushNotificationPreference;
                profile.Save();
            }
        }
    }
}
