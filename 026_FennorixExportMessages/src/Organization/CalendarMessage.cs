/*
 * Describes a calendar by identifier, name and description, a list of holiday dates, a list of
 * labor-day records, an optional fixed notification time and a time-zone name kept as text. No
 * member carries an XML attribute, so XmlSerializer writes each property as a child element in the
 * type's namespace.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Qframework.Common;

namespace Fennorix.Export.Messages.Organization
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/fennorix")]
    public class CalendarMessage
    {
        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }
        private Guid id;
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        private string description;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string name;        
        public List<DateTime> Holidays
        {
            get { return holidays; }
            set { holidays = value; }
        }
        private List<DateTime> holidays;
        public List<LaborDayMessage> LaborDays
        {
            get { return laborDays; }
            set { laborDays = value; }
        }
        private List<LaborDayMessage> laborDays;
        /// <summary>
        /// Nullable, so leaving it unset is distinct from any real time; the value is stored with
        /// no conversion against TimeZone.
        /// </summary>
        public DateTime? FixedDateNotificationTime
        {
            get { return fixedDateNotificationTime; }
            set { fixedDateNotificationTime = value; }
        }
        private DateTime? fixedDateNotificationTime;
        public string TimeZone
        {
            get { return timeZone; }
            set { timeZone = value; }
        }
        private string timeZone;
    }
}
