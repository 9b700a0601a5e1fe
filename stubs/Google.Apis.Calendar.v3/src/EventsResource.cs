// Stand-in for Google.Apis.Calendar.v3 (see CalendarService.cs): the "events" resource.
using Google.Apis.Calendar.v3.Data;
using Google.Apis.Discovery;
using Google.Apis.Requests;
using Google.Apis.Services;
using Google.Apis.Util;

namespace Google.Apis.Calendar.v3
{
    public class EventsResource
    {
        private readonly IClientService service;

        public EventsResource(IClientService service)
        {
            this.service = service;
        }

        public virtual InsertRequest Insert(Event body, string calendarId) => new InsertRequest(service, body, calendarId);

        public virtual GetRequest Get(string calendarId, string eventId) => new GetRequest(service, calendarId, eventId);

        public virtual UpdateRequest Update(Event body, string calendarId, string eventId) => new UpdateRequest(service, body, calendarId, eventId);

        public virtual DeleteRequest Delete(string calendarId, string eventId) => new DeleteRequest(service, calendarId, eventId);

        /// <summary>
        /// A request on one calendar: "calendars/{calendarId}/events" plus the given tail, with
        /// the path parameters declared for the runtime's request builder.
        /// </summary>
        public abstract class EventRequest<TResponse> : ClientServiceRequest<TResponse>
        {
            private readonly string httpMethod;
            private readonly string methodName;
            private readonly bool hasEventId;

            protected EventRequest(IClientService service, string httpMethod, string methodName, string calendarId, string eventId, bool hasEventId)
                : base(service)
            {
                this.httpMethod = httpMethod;
                this.methodName = methodName;
                this.hasEventId = hasEventId;
                CalendarId = calendarId;
                EventId = eventId;
                InitParameters();
            }

            [RequestParameter("calendarId", RequestParameterType.Path)]
            public virtual string CalendarId { get; private set; }

            [RequestParameter("eventId", RequestParameterType.Path)]
            public virtual string EventId { get; private set; }

            public override string MethodName => methodName;

            public override string HttpMethod => httpMethod;

            public override string RestPath => hasEventId ? "calendars/{calendarId}/events/{eventId}" : "calendars/{calendarId}/events";

            protected override void InitParameters()
            {
                base.InitParameters();
                RequestParameters.Add("calendarId", new Parameter { Name = "calendarId", IsRequired = true, ParameterType = "path" });
                if (hasEventId)
                {
                    RequestParameters.Add("eventId", new Parameter { Name = "eventId", IsRequired = true, ParameterType = "path" });
                }
            }

            /// <summary>Declares an optional query parameter.</summary>
            protected void AddQueryParameter(string name)
            {
                RequestParameters.Add(name, new Parameter { Name = name, IsRequired = false, ParameterType = "query" });
            }
        }

        public class InsertRequest : EventRequest<Event>
        {
            private readonly Event body;

            public InsertRequest(IClientService service, Event body, string calendarId)
                : base(service, "POST", "insert", calendarId, null, false)
            {
                this.body = body;
                // Only conferenceDataVersion is declared here. The library's insert also takes
                // sendUpdates, maxAttendees and other query parameters, which these requests
                // cannot set.
                AddQueryParameter("conferenceDataVersion");
            }

            /// <summary>1 lets the request create or keep conference data.</summary>
            [RequestParameter("conferenceDataVersion", RequestParameterType.Query)]
            public virtual int? ConferenceDataVersion { get; set; }

            protected override object GetBody() => body;
        }

        public class GetRequest : EventRequest<Event>
        {
            public GetRequest(IClientService service, string calendarId, string eventId)
                : base(service, "GET", "get", calendarId, eventId, true)
            {
            }
        }

        public class UpdateRequest : EventRequest<Event>
        {
            private readonly Event body;

            public UpdateRequest(IClientService service, Event body, string calendarId, string eventId)
                : base(service, "PUT", "update", calendarId, eventId, true)
            {
                this.body = body;
                AddQueryParameter("conferenceDataVersion");
            }

            [RequestParameter("conferenceDataVersion", RequestParameterType.Query)]
            public virtual int? ConferenceDataVersion { get; set; }

            protected override object GetBody() => body;
        }

        /// <summary>The API answers a delete with an empty body, read as a string.</summary>
        public class DeleteRequest : EventRequest<string>
        {
            public DeleteRequest(IClientService service, string calendarId, string eventId)
                : base(service, "DELETE", "delete", calendarId, eventId, true)
            {
            }
        }
    }
}
