/*
 * Carries what deleting a Google Calendar event needs: the organizer's email, the calendar and
 * event IDs, and the connection attributes given to GoogleCommand; the constructor stores them
 * unchanged.
 */
namespace Fennorix.Integrations.Google.Calendar
{
    public class DeleteEventCommand : GoogleCommand
    {
        public string OrganizerEmail { get; set; }
        public string CalendarId { get; set; }
        public string EventId { get; set; }

        public DeleteEventCommand(ConnectionAttributes connectionAttributes, string organizerEmail, string calendarId, string eventId) : base(connectionAttributes)
        {
            OrganizerEmail = organizerEmail;
            CalendarId = calendarId;
            EventId = eventId;
        }
    }
}
