/*
 * Carries the data for updating an existing Google Calendar event: the same fields as
 * CreateEventCommand plus the EventId that names the event, along with the connection attributes
 * passed to GoogleCommand.
 */
using System;
using Fennorix.Integrations.Google.Calendar.Events;
using System.Collections.Generic;

namespace Fennorix.Integrations.Google.Calendar
{
    public class UpdateEventCommand : GoogleCommand
    {
        public string CalendarId { get; set; }
        /// <summary>
        /// Identifies the event to change within CalendarId.
        /// </summary>
        public string EventId { get; set; }
        public DateTimeOffset Start { get; set; }
        public DateTimeOffset End { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public string Summary { get; set; }
        public bool AnyoneCanAddSelf { get; set; }
        public bool WithMeeting { get; set; }
        public string OrganizerEmail { get; set; }
        public List<string> EmailAttendees { get; set; }

        /// <summary>
        /// Stores each argument as given, with no checks; emailAttendees is kept by reference, so
        /// later changes to the caller's list show through this command.
        /// </summary>
        public UpdateEventCommand(ConnectionAttributes connectionAttributes, string calendarId, string eventId, DateTimeOffset start, DateTimeOffset end, string description, string location, string summary, bool anyoneCanAddSelf, bool withMeeting, string organizerEmail, List<string> emailAttendees) : base(connectionAttributes)
        {
            CalendarId = calendarId;
            EventId = eventId;
            Start = start;
            End = end;
            Description = description;
            Location = location;
            Summary = summary;
            AnyoneCanAddSelf = anyoneCanAddSelf;
            WithMeeting = withMeeting;
            OrganizerEmail = organizerEmail;
            EmailAttendees = emailAttendees;
        }
    }
}
