using System;
using Fennorix.Mvc.Configuration;
using Qframework.Common;

namespace Fennorix.Mvc.Helpers
{
    /// <summary>
    /// A date of the system's time zone in the user's.
    /// </summary>
    public static class DateTimeZoneExtensions
    {
        public static DateTime ConvertSystemTimeToUserTimeZone(this DateTime date)
        {
            return TimeZoneHelper.ConvertSystemTimeToTimeZone(date, UserTimeZoneInfo.GetTimeZonePreference());
        }
    }
}
