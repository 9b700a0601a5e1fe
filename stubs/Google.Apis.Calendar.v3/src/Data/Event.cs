// Stand-in for Google.Apis.Calendar.v3 (see CalendarService.cs): the event data types, with the JSON
// names of the Calendar API for the members that Fennorix.Integrations reads or sets.
using System;
using System.Collections.Generic;
using System.Globalization;
using Google.Apis.Requests;
using Newtonsoft.Json;

namespace Google.Apis.Calendar.v3.Data
{
    public class Event : IDirectResponseSchema
    {
        [JsonProperty("id")]
        public virtual string Id { get; set; }

        [JsonProperty("summary")]
        public virtual string Summary { get; set; }

        [JsonProperty("description")]
        public virtual string Description { get; set; }

        [JsonProperty("location")]
        public virtual string Location { get; set; }

        [JsonProperty("start")]
        public virtual EventDateTime Start { get; set; }

        [JsonProperty("end")]
        public virtual EventDateTime End { get; set; }

        [JsonProperty("attendees")]
        public virtual IList<EventAttendee> Attendees { get; set; }

        [JsonProperty("organizer")]
        public virtual OrganizerData Organizer { get; set; }

        [JsonProperty("anyoneCanAddSelf")]
        public virtual bool? AnyoneCanAddSelf { get; set; }

        [JsonProperty("conferenceData")]
        public virtual ConferenceData ConferenceData { get; set; }

        [JsonProperty("etag")]
        public virtual string ETag { get; set; }

        public class OrganizerData
        {
            [JsonProperty("email")]
            public virtual string Email { get; set; }
        }
    }

    public class EventAttendee
    {
        [JsonProperty("email")]
        public virtual string Email { get; set; }
    }

    /// <summary>A point in time, sent as RFC 3339 text in "dateTime".</summary>
    public class EventDateTime
    {
        /// <summary>
        /// Only dateTime is kept, so an all-day event's "date" is lost here, while the library's
        /// EventDateTime has a Date member for it.
        /// </summary>
        [JsonProperty("dateTime")]
        public virtual string DateTimeRaw { get; set; }

        [JsonIgnore]
        public virtual DateTimeOffset? DateTimeDateTimeOffset
        {
            get => string.IsNullOrEmpty(DateTimeRaw) ? (DateTimeOffset?)null : DateTimeOffset.Parse(DateTimeRaw, CultureInfo.InvariantCulture);
            set => DateTimeRaw = value?.ToString("yyyy-MM-dd'T'HH:mm:ss.fffzzz", CultureInfo.InvariantCulture);
        }
    }

    public class ConferenceData
    {
        [JsonProperty("createRequest")]
        public virtual CreateConferenceRequest CreateRequest { get; set; }
    }

    public class CreateConferenceRequest
    {
        [JsonProperty("requestId")]
        public virtual string RequestId { get; set; }

        [JsonProperty("conferenceSolutionKey")]
        public virtual ConferenceSolutionKey ConferenceSolutionKey { get; set; }
    }

    public class ConferenceSolutionKey
    {
        [JsonProperty("type")]
        public virtual string Type { get; set; }
    }
}
