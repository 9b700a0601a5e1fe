using System;
using System.Collections.Generic;
using System.Linq;

namespace Fennorix.BusinessLayer.Organization
{
    /// <summary>
    /// The dates of a working calendar: its working days are the days of the week it lists
    /// (WorkingDays, e.g. "1,2,3,4,5" for Monday to Friday; 0 or 7 is Sunday).
    /// </summary>
    public partial class Calendar
    {
        public Calendar()
        {
        }

        public Calendar(Guid id)
        {
            Id = id;
        }

        /// <summary>
        /// The time of day a notification due on a date (with no time) is sent.
        /// </summary>
        public DateTime FixedDateNotificationTime { get; set; }

        /// <summary>
        /// The calendar's time zone id; empty for the system's own.
        /// </summary>
        public string TimeZone { get; set; }

        private IEnumerable<DayOfWeek> Days
        {
            get
            {
                return (WorkingDays ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(d => int.Parse(d.Trim())).Where(d => d >= 0 && d <= 7).Select(d => (DayOfWeek)(d % 7));
            }
        }

        /// <summary>
        /// A calendar is valid when it has a working day.
        /// </summary>
        public bool IsValid()
        {
            return Days.Any();
        }

        /// <summary>
        /// The UTC moment of a date given in UTC.
        /// </summary>
        public DateTime GetDateTimeUTC(DateTime date)
        {
            return DateTime.SpecifyKind(date, DateTimeKind.Utc);
        }

        /// <summary>
        /// The date a number of working days after the given one, at its time of day.
        /// </summary>
        public DateTime GetDateTimeUTC(DateTime date, int days)
        {
            var working = new HashSet<DayOfWeek>(Days);
            DateTime result = GetDateTimeUTC(date);
            if (working.Count == 0)
                return result.AddDays(days);
            while (days > 0)
            {
                result = result.AddDays(1);
                if (working.Contains(result.DayOfWeek))
                    days--;
            }
            return result;
        }

        /// <summary>
        /// The date a span after the given one (the calendar keeps no working hours).
        /// </summary>
        public DateTime GetDateTimeUTC(DateTime date, TimeSpan span)
        {
            return GetDateTimeUTC(date).Add(span);
        }
    }
}
