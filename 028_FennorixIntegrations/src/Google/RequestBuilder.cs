/*
 * Maps command fields onto Google Calendar Event bodies. Create builds a new Event. Update
 * overwrites the command's fields on an event fetched earlier, so fields the command lacks stay as
 * they were. Both paths share the attendee and meeting helpers.
 */
using Google.Apis.Calendar.v3.Data;
using Fennorix.Integrations.Google.Calendar;
using System;
using System.Collections.Generic;

namespace Fennorix.Integrations.Google
{
    public static class RequestBuilder
    {
        public static Event GenerateRequestBody(CreateEventCommand command)
        {
            // The start and end go in as offsets, so the API receives them with their offset
            // rather than a separate time zone.
            var newEvent = new Event()
            {
                Organizer = new Event.OrganizerData { Email = command.OrganizerEmail },
                Start = new EventDateTime { DateTimeDateTimeOffset = command.Start },
                End = new EventDateTime { DateTimeDateTimeOffset = command.End },
                Attendees = GenerateListEventAttenees(command.EmailAttendees),
                Description = command.Description,
                Location = command.Location,
                Summary = command.Summary,
                AnyoneCanAddSelf = command.AnyoneCanAddSelf
            };

            // A meeting is requested only when asked for. The insert call's conference data
            // version makes the API act on it.
            if (command.WithMeeting)
            {
                GenerateMeetingRequestIfNotExists(newEvent);
            }
            return newEvent;
        }


        /// <summary>
        /// Changes the passed event in place and returns nothing. The same object is then sent as
        /// the update body, keeping its Id.
        /// </summary>
        public static void GenerateRequestBody(Event existingEvent, UpdateEventCommand command)
        {
            existingEvent.Organizer = new Event.OrganizerData { Email = command.OrganizerEmail };
            existingEvent.Start = new EventDateTime { DateTimeDateTimeOffset = command.Start };
            existingEvent.End = new EventDateTime { DateTimeDateTimeOffset = command.End };
            existingEvent.Attendees = GenerateListEventAttenees(command.EmailAttendees);
            existingEvent.Description = command.Description;
            existingEvent.Location = command.Location;
            existingEvent.Summary = command.Summary;
            existingEvent.AnyoneCanAddSelf = command.AnyoneCanAddSelf;
            // With no meeting wanted, any existing conference is dropped. With one wanted, an
            // existing conference is kept and a new one is requested only if none exists.
            if (!command.WithMeeting)
            {
                existingEvent.ConferenceData = null;
            }

            if (command.WithMeeting)
            {
                GenerateMeetingRequestIfNotExists(existingEvent);
            }
        }

        public static List<EventAttendee> GenerateListEventAttenees(List<string> emailAttendees)
        {
            List<EventAttendee> listAttendees = new List<EventAttendee>();
            // Null or empty addresses are skipped, so a list holding "" and one address yields a
            // single attendee. A null list throws on enumeration.
            foreach (var email in emailAttendees)
            {
                if (!string.IsNullOrEmpty(email))
                {
                    listAttendees.Add(new EventAttendee() { Email = email });
                }
            }
            return listAttendees;
        }


        public static void GenerateMeetingRequestIfNotExists(Event existingEvent)
        {
            // An existing conference is left as is, so an update does not replace a meeting the
            // event already has.
            if(existingEvent.ConferenceData != null)
            {
                return;
            }

            existingEvent.ConferenceData = new ConferenceData()
            {
                CreateRequest = new CreateConferenceRequest()
                {
                    RequestId = existingEvent.Summary + DateTime.UtcNow.ToString(),
                    ConferenceSolutionKey = new ConferenceSolutionKey
                    {
                        Type = GoogleConstants.MeetConferenceSolutionKey
                    }
                }
            };
        }
    }
}
