using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Models.Organization
{
    /// <summary>
    /// A working calendar as the Backend API lists it.
    /// </summary>
    public class CalendarModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public List<DateTime> Holidays { get; set; }

        public DateTime? FixedDateNotificationTime { get; set; }

        public string TimeZone { get; set; }
    }
}
