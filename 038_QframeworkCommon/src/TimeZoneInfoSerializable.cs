using System;

namespace Qframework.Common
{
    /// <summary>
    /// A time zone as a JSON reply carries it.
    /// </summary>
    public class TimeZoneInfoSerializable
    {
        public TimeZoneInfoSerializable(TimeZoneInfo timeZone)
        {
            Id = timeZone.Id;
            DisplayName = timeZone.DisplayName;
            BaseUtcOffsetMinutes = timeZone.BaseUtcOffset.TotalMinutes;
        }

        public string Id { get; set; }

        public string DisplayName { get; set; }

        public double BaseUtcOffsetMinutes { get; set; }
    }
}
