using System;
using System.Xml.Serialization;

namespace Fennorix.Export.Messages.Organization
{
    /// <summary>
    /// One working day of an exported calendar: the day and its two shifts.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/fennorix")]
    public class LaborDayMessage
    {
        public DayOfWeek DayId { get; set; }
        public bool Enable { get; set; }
        public DateTime FirstShiftStart { get; set; }
        public DateTime FirstShiftEnd { get; set; }
        public DateTime SecondShiftStart { get; set; }
        public DateTime SecondShiftEnd { get; set; }
    }
}
