using System;

namespace Fennorix.Mvc.Helpers
{
  public partial class LocalizeDateTimeZoneHelper
  {
    /// <summary>
    /// A date of the system's time zone in the user's.
    /// </summary>
    public static DateTime ConvertSystemTimeToUserTimeZone(DateTime date)
    {
      return date.ConvertSystemTimeToUserTimeZone();
    }
  }
}
