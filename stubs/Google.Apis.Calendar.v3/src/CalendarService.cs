// Stand-in for Google.Apis.Calendar.v3 (the Google Calendar API v3 client library, not served here):
// the service with the events insert/get/update/delete calls that Fennorix.Integrations makes. It runs
// on the served Google.Apis runtime, so requests, credentials and errors work as with the real library.
using System.Collections.Generic;
using Google.Apis.Services;

namespace Google.Apis.Calendar.v3
{
    public class CalendarService : BaseClientService
    {
        private const string DefaultBaseUri = "https://www.googleapis.com/calendar/v3/";

        public CalendarService(Initializer initializer) : base(initializer)
        {
            Events = new EventsResource(this);
        }

        /// <summary>OAuth 2.0 scopes of the Calendar API.</summary>
        public static class Scope
        {
            /// <summary>View and edit events on all calendars.</summary>
            public const string CalendarEvents = "https://www.googleapis.com/auth/calendar.events";
        }

        public virtual EventsResource Events { get; }

        public override string Name => "calendar";

        /// <summary>An initializer's BaseUri replaces the public endpoint.</summary>
        public override string BaseUri => BaseUriOverride ?? DefaultBaseUri;

        public override string BasePath => "calendar/v3/";

        public override IList<string> Features => new string[0];
    }
}
