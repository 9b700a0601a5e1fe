using System;
using System.Text.RegularExpressions;

namespace Qframework.Common
{
    /// <summary>
    /// Conversions between UTC, the system's (server's) local time and a time zone named by id.
    /// </summary>
    public static class TimeZoneHelper
    {
        private static readonly Regex OffsetPrefix = new Regex(@"^\(UTC[^)]*\)\s*", RegexOptions.Compiled);

        public static TimeZoneInfo GetTimeZoneById(string timeZoneId)
        {
            return string.IsNullOrEmpty(timeZoneId) ? TimeZoneInfo.Local : TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
        }

        /// <summary>
        /// A wall-clock time of the zone as UTC.
        /// </summary>
        public static DateTime ConvertTimeToUTC(this DateTime dateTime, string timeZoneId)
        {
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified), GetTimeZoneById(timeZoneId));
        }

        /// <summary>
        /// A UTC time as the zone's wall-clock time.
        /// </summary>
        public static DateTime ConvertUTCDateTimeToTimeZone(this DateTime utcDateTime, string timeZoneId)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utcDateTime, DateTimeKind.Utc), GetTimeZoneById(timeZoneId));
        }

        /// <summary>
        /// A wall-clock time of the zone as the system's local time.
        /// </summary>
        public static DateTime ConvertTimeToSystemTimeZone(DateTime dateTime, string timeZoneId)
        {
            return TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified), GetTimeZoneById(timeZoneId), TimeZoneInfo.Local);
        }

        /// <summary>
        /// A system local time as the zone's wall-clock time.
        /// </summary>
        public static DateTime ConvertSystemTimeToTimeZone(DateTime dateTime, string timeZoneId)
        {
            return TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified), TimeZoneInfo.Local, GetTimeZoneById(timeZoneId));
        }

        /// <summary>
        /// The zone's display name without its "(UTC+01:00) " offset.
        /// </summary>
        public static string GetTimeZoneName(TimeZoneInfo timeZone)
        {
            return GetDisplayNameWithoutTimeZone(timeZone.DisplayName);
        }

        public static string GetDisplayNameWithoutTimeZone(string displayName)
        {
            return string.IsNullOrEmpty(displayName) ? displayName : OffsetPrefix.Replace(displayName, string.Empty);
        }
    }
}
