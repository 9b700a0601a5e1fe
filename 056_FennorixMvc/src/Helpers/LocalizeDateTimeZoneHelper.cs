/*
 * Converts dates between UTC and the user's preferred time zone, which every method reads afresh
 * from `UserTimeZoneInfo.GetTimeZonePreference` and passes to `TimeZoneHelper`.
 */
using System;
using System.Globalization;
using Fennorix.Mvc.Configuration;
using Qframework.Common;

namespace Fennorix.Mvc.Helpers
{
  public partial class LocalizeDateTimeZoneHelper
  {
    public static DateTime ConvertTimeAsUserLocalToUTC(DateTime date)
    {
      return TimeZoneHelper.ConvertTimeToUTC(date, UserTimeZoneInfo.GetTimeZonePreference());
    }

    public static DateTime TodayLocalized()
    {
      // Converts the current UTC instant to the user's zone, then drops the time of day, giving
      // midnight of the user's current date.
      return TimeZoneHelper.ConvertUTCDateTimeToTimeZone(TimestampFactory.Instance.UTCNow, UserTimeZoneInfo.GetTimeZonePreference()).Date;
    }

    public static DateTime TodayLocalizedInUTC()
    {
      // Maps that local midnight back to UTC, giving the start of the user's day as a UTC instant.
      return ConvertTimeAsUserLocalToUTC(TodayLocalized());
    }

    public static string GetCurrentTimeZoneName()
    {
      // The preference is used as a system time zone id; `FindSystemTimeZoneById` throws if no
      // such zone exists.
      return TimeZoneHelper.GetTimeZoneName(TimeZoneInfo.FindSystemTimeZoneById(UserTimeZoneInfo.GetTimeZonePreference()));
    }

    public static DateTime ConvertUTCToUserTimeZone(DateTime date)
    {
      return TimeZoneHelper.ConvertUTCDateTimeToTimeZone(date, UserTimeZoneInfo.GetTimeZonePreference());
    }
    /// <summary>
    /// Convert UTC to User timezone.
    /// Format as invariant should be used.
    /// </summary>
    public static string ConvertUTCToUserTimeZone(string date)
    {
      // `AssumeUniversal` makes a string with no offset read as UTC; the converted value is
      // formatted with the invariant culture.
      return ConvertUTCToUserTimeZone(DateTimeOffset.Parse(date, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal).UtcDateTime).ToString(CultureInfo.InvariantCulture);
    }
  }
}
