using System;

namespace Fennorix.BusinessLayer.Models.Organization
{
    /// <summary>
    /// A working calendar of the tenant: its working days (the calendar's text) and whether new users get it.
    /// </summary>
    public partial class CalendarModel : SimpleCalendarModel
    {
        public string Description { get; set; }

        public bool IsDefault { get; set; }

        public string WorkingDays { get; set; }
    }
}
