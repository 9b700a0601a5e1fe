using System;
using System.Collections.Generic;
using System.Linq;

namespace Fennorix.BusinessLayer.Models.Organization
{
    /// <summary>
    /// The calendar's schedule as the organization site edits it: its time zone, holidays, the shifts of each weekday
    /// and the time of day its fixed-date notifications go out.
    /// </summary>
    public partial class CalendarModel
    {
        public CalendarModel()
        {
        }

        public CalendarModel(bool addDefaultValues)
        {
            if (addDefaultValues)
            {
                LaborDays = Enum.GetValues(typeof(DayOfWeek)).Cast<DayOfWeek>().Select(day => new LaborDayModel
                {
                    DayId = day,
                    Enable = day != DayOfWeek.Saturday && day != DayOfWeek.Sunday,
                    FirstShiftStart = DateTime.Today.AddHours(8),
                    FirstShiftEnd = DateTime.Today.AddHours(12),
                    SecondShiftStart = DateTime.Today.AddHours(13),
                    SecondShiftEnd = DateTime.Today.AddHours(17)
                }).ToList();
            }
        }

        public string TimeZone { get; set; }

        public List<DateTime> Holidays { get; set; } = new List<DateTime>();

        public List<LaborDayModel> LaborDays { get; set; } = new List<LaborDayModel>();

        public DateTime FixedDateNotificationTime { get; set; }
    }
}
