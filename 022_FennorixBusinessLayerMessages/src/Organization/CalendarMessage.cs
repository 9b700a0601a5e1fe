using System;
using System.Data;
using System.Runtime.Serialization;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// A tenant's calendars as a typed DataSet, one Calendar row each.
    /// </summary>
    [Serializable]
    public class CalendarMessage : MessageDataSet
    {
        public CalendarMessage() : base("CalendarMessage")
        {
            Tables.Add(new CalendarDataTable());
        }

        /// <summary>
        /// this() runs first, so the Calendar table already exists when ReadSerializedData(info)
        /// fills it.
        /// </summary>
        protected CalendarMessage(SerializationInfo info, StreamingContext context) : this()
        {
            ReadSerializedData(info);
        }

        /// <summary>
        /// The lookup name must match base("Calendar") in CalendarDataTable. With any other name
        /// the indexer returns null, and so does the cast.
        /// </summary>
        public CalendarDataTable Calendar
        {
            get { return (CalendarDataTable)Tables["Calendar"]; }
        }

        [Serializable]
        public class CalendarDataTable : MessageDataTable<CalendarRow>
        {
            public CalendarDataTable() : base("Calendar")
            {
                // These names are the keys the row properties read and write, so rename both
                // together.
                AddColumn("CalendarId", typeof(string));
                AddColumn("Name", typeof(string));
                AddColumn("Description", typeof(string));
                AddColumn("IsDefault", typeof(bool));
                AddColumn("WorkingDays", typeof(string));
            }

            protected CalendarDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            public CalendarRow NewCalendarRow()
            {
                // NewRow builds the row through NewRowFromBuilder below, which is why this cast
                // holds. The row stays detached until AddCalendarRow.
                return (CalendarRow)NewRow();
            }

            public void AddCalendarRow(CalendarRow row)
            {
                // Rows.Add throws if the row already belongs to this table or another one.
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new CalendarRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                // Clone and Copy create the new table through this, so they return a
                // CalendarDataTable.
                return new CalendarDataTable();
            }
        }

        public class CalendarRow : MessageDataRow
        {
            internal CalendarRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string CalendarId
            {
                get { return Get<string>("CalendarId"); }
                set { this["CalendarId"] = value; }
            }

            public string Name
            {
                get { return Get<string>("Name"); }
                set { this["Name"] = value; }
            }

            public string Description
            {
                get { return Get<string>("Description"); }
                set { this["Description"] = value; }
            }

            public bool IsDefault
            {
                get { return Get<bool>("IsDefault"); }
                set { this["IsDefault"] = value; }
            }

            /// <summary>
            /// The working days of the week, comma-separated numbers (0 is Sunday).
            /// </summary>
            public string WorkingDays
            {
                // By that numbering, Monday to Friday reads "1,2,3,4,5".
                get { return Get<string>("WorkingDays"); }
                set { this["WorkingDays"] = value; }
            }
        }
    }
}
