/*
 * Carries the data for creating a Google Calendar event: the target calendar, the time span, the
 * text fields, the attendee options and the organizer, along with the connection attributes passed
 * to GoogleCommand.
 */
using System;
using System.Collections.Generic;

namespace Fennorix.Integrations.Google.Calendar
{
    public class CreateEventCommand : GoogleCommand
    {
        public string CalendarId { get; set; }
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
        /// Stores each argument as given, with no checks, so nothing ensures that End follows Start
        /// or that emailAttendees is non-null; the list is kept by reference, not copied.
        /// </summary>
        public CreateEventCommand(ConnectionAttributes connectionAttributes, string calendarId, DateTimeOffset start, DateTimeOffset end, string description, string location, string summary, bool anyoneCanAddSelf, bool withMeeting, string organizerEmail, List<string> emailAttendees) : base(connectionAttributes)
        {
            CalendarId = calendarId;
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
