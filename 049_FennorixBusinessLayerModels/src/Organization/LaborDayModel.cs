using System;

namespace Fennorix.BusinessLayer.Models.Organization
{
    /// <summary>
    /// One weekday of a calendar: whether it is worked, and its two shifts.
    /// </summary>
    public class LaborDayModel
    {
        public DayOfWeek DayId { get; set; }

        public bool Enable { get; set; }

        public DateTime FirstShiftStart { get; set; }

        public DateTime FirstShiftEnd { get; set; }

        public DateTime SecondShiftStart { get; set; }

        public DateTime SecondShiftEnd { get; set; }
    }
}
