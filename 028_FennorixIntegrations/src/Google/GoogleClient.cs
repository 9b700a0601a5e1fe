/*
 * Wraps the Google Calendar v3 library for the handlers. CreateCalendarClient builds a
 * CalendarService authorized as a service account acting for a user. The four event methods each
 * take that service and send one Events request: insert, delete, update or get. The handlers own
 * each service, dispose of it, and pass it to every call they make.
 */
using Google.Apis.Auth.OAuth2;
using Google.Apis.Calendar.v3;
using Google.Apis.Calendar.v3.Data;
using Google.Apis.Requests;
using Google.Apis.Services;
using System;
using System.Threading.Tasks;

namespace Fennorix.Integrations.Google
{
    public class GoogleClient : IGoogleClient
    {
        public CalendarService CreateCalendarClient(ConnectionAttributes connectionAttributes)
        {
            // Define scopes
            var scopes = new[] { CalendarService.Scope.CalendarEvents };
            // The service-account credential is assembled in memory from the attributes. The type
            // and token endpoint come from GoogleConstants rather than from the caller.
            var jsonCredentialParameters = new JsonCredentialParameters()
            {
                Type = GoogleConstants.ServiceAccount,
                TokenUri = GoogleConstants.TokenUri,
                ProjectId = connectionAttributes.ProjectId,
                PrivateKeyId= connectionAttributes.PrivateKeyId,
                PrivateKey= connectionAttributes.PrivateKey,
                ClientEmail= connectionAttributes.ClientEmail,
                ClientId=connectionAttributes.ClientId
            };
          

            // CreateWithUser makes the service account act as UserEmail, and the scope limits the
            // token to calendar events.
            var credential =  GoogleCredential.FromJsonParameters(jsonCredentialParameters)
                .CreateWithUser(connectionAttributes.UserEmail)
                    .CreateScoped(scopes);

            // The credential is the HTTP client initializer, so each request made through this
            // service carries its token.
            var service = new CalendarService(new BaseClientService.Initializer()
            {              
                HttpClientInitializer = credential
            });
            return service;
        }


        public async Task<Event> CreateEventAsync(CalendarService calendarService,
         Event requestBody,
         string calendarId)
        {
            EventsResource.InsertRequest insertRequest = calendarService.Events.Insert(requestBody, calendarId);
            // Conference data version 1 makes the API honor ConferenceData on the body, including
            // a create request for a new meeting. Without it, that part of the body is ignored.
            insertRequest.ConferenceDataVersion = 1;
            return await insertRequest.ExecuteAsync();
        }


        public async Task<string> DeleteEventAsync(
            CalendarService calendarService,
            string calendarId,
            string eventId)
        {
            EventsResource.DeleteRequest deleteRequest = calendarService.Events.Delete(calendarId, eventId);
            // Resolves to the response body as a string. Errors throw instead of returning.
            return await deleteRequest.ExecuteAsync();
        }

     
        public async Task<Event> UpdateEventAsync(
            CalendarService calendarService,
            Event requestBody,
            string calendarId)
        {
            // The event id comes from the body itself, so the body must be an event whose Id is
            // already set, such as one fetched with GetEventAsync.
            EventsResource.UpdateRequest updateRequest = calendarService.Events.Update(requestBody,calendarId, requestBody.Id);
            updateRequest.ConferenceDataVersion = 1;
            return await updateRequest.ExecuteAsync();
        }

        public async Task<Event> GetEventAsync(
            CalendarService calendarService,
            string calendarId,
            string eventId)
        {
            // Reads a single event by calendar and event id.
            EventsResource.GetRequest getRequest = calendarService.Events.Get(calendarId,eventId);           
            return await getRequest.ExecuteAsync();
        }
    }
}
