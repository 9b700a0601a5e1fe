using System;

namespace Fennorix.BusinessLayer.Organization
{
    /// <summary>
    /// A tenant's working calendar: the days of the week that are working days (0 is Sunday).
    /// </summary>
    public partial class Calendar
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsDefault { get; set; }

        public string WorkingDays { get; set; }
    }
}
