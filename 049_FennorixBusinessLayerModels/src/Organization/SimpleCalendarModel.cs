using System;

namespace Fennorix.BusinessLayer.Models.Organization
{
    /// <summary>
    /// A working calendar by its id and name.
    /// </summary>
    public class SimpleCalendarModel
    {
        public Guid CalendarId { get; set; }

        public string Name { get; set; }
    }
}
