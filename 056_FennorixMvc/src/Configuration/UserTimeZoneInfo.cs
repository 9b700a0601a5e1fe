/*
 * Works out the current user's time zone from the HTTP profile, falling back to the server's local
 * zone. Personalization must be enabled in the site configuration and a profile must exist before
 * a stored preference is read. The saved zone id is then turned into a UTC offset in minutes, an
 * IANA name or a display name.
 */
using Qframework.Common;
using Qframework.Common.Exceptions;
using System;
using System.Linq;
using System.Web;

namespace Fennorix.Mvc.Configuration
{
    public class UserTimeZoneInfo
    {
        /// <summary>
        /// Profile property under which the user's Windows time zone id is stored and read.
        /// </summary>
        private const string TimeZoneProfileKey = "TimeZone";

        public static string GetTimeZonePreference()
        {
            // With personalization off or no profile, the server's local zone id is used.
            if (!SiteConfigurationSection.GetConfig().EnablePersonalization
                || HttpContext.Current.Profile == null)
            {
                return TimeZoneInfo.Local.Id;
            }

            // An empty or missing stored value also falls back to the server's local zone.
            string timeZonePreference = (string)HttpContext.Current.Profile[TimeZoneProfileKey];
            if (!string.IsNullOrEmpty(timeZonePreference))
            {
                return timeZonePreference;
            }

            return TimeZoneInfo.Local.Id;
        }

        public static void SetTimeZonePreference(string timeZonePreference)
        {
            var profile = HttpContext.Current.Profile;
            var cfg = SiteConfigurationSection.GetConfig();
            // Only ids that match an installed system zone are saved; any other value is ignored
            // without an error.
            if (profile != null && TimeZoneInfo.GetSystemTimeZones().Any(x => x.Id == timeZonePreference))
            {
                profile[TimeZoneProfileKey] = timeZonePreference;
                profile.Save();
            }
        }

        public static string GetTimeZoneOffsetPreference()
        {
            // Default is the local zone's base offset in minutes, with no daylight saving
            // adjustment.
            string offset = TimeZoneInfo.Local.BaseUtcOffset.TotalMinutes.ToString();
            if (SiteConfigurationSection.GetConfig().EnablePersonalization
                && HttpContext.Current.Profile != null)
            {
                TimeZoneInfo timezone = TimeZoneInfo.FindSystemTimeZoneById(GetTimeZonePreference());
                double timeOffset = timezone.BaseUtcOffset.TotalMinutes;
                // A fixed 60 minutes is added while daylight saving is in effect; a zone with a
                // base of -300 gives -240 during daylight saving time.
                if (timezone.IsDaylightSavingTime(DateTime.UtcNow))
                    timeOffset = timeOffset + 60;
                offset = timeOffset.ToString();
            }
            return offset;
        }

        /// <summary>
        /// Retrieve time zone preference in IANA format
        /// </summary>
        /// <returns>Time zone in IANA format</returns>
        public static string GetIanaTimeZonePreference()
        {
            try
            {
                return TimeZoneConverter.TZConvert.WindowsToIana(GetTimeZonePreference(), "001");
            }
            catch (TimeZoneNotFoundException e)
            {
                // A missing Windows-to-IANA mapping is rethrown as a FunctionalException carrying
                // the same message.
                throw new FunctionalException(e.Message);
            }
        }

        public static string GetTimeZoneDisplayName()
        {
            // FindSystemTimeZoneById throws if the stored preference is not an installed zone id.
            TimeZoneInfo timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(GetTimeZonePreference());
            return GetDisplayNameWithoutTimeZone(timeZoneInfo.DisplayName);
        }

        public static string GetDisplayNameWithoutTimeZone(string displayName)
        {
            return TimeZoneHelper.GetDisplayNameWithoutTimeZone(displayName);
        }

        public static string GetTimeZoneDisplayNameByTimeZoneInfo(string timeZoneId)
        {
            return TimeZoneHelper.GetTimeZoneName(TimeZoneInfo.FindSystemTimeZoneById(timeZoneId));
        }
    }
}
