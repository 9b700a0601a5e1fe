using Google.Apis.Calendar.v3;
using Google.Apis.Calendar.v3.Data;
using Fennorix.Integrations.Google.CommandDependencies.Events;
using System.Threading.Tasks;

namespace Fennorix.Integrations.Google
{
    /// <summary>
    /// Wraps the Calendar API so that handlers can be tested with a substitute. The caller owns the
    /// CalendarService and disposes it.
    /// </summary>
    public interface IGoogleClient
    {
        /// <summary>
        /// Creates a new instance of the CalendarService client.
        /// </summary>
        /// <param name="connectionAttributes">The connection attributes used to authenticate the client.</param>
        /// <returns>The created CalendarService client.</returns>
        CalendarService CreateCalendarClient(ConnectionAttributes connectionAttributes);

        /// <summary>
        /// Creates an event in the Google Calendar asynchronously.
        /// </summary>
        /// <param name="calendarService">The CalendarService instance used to interact with the Google Calendar API.</param>
        /// <param name="requestBody">The event to be created.</param>
        /// <param name="calendarId">The ID of the Google Calendar where the event will be created.</param>
        /// <returns>A task representing the asynchronous operation. The task result contains the created event.</returns>
        Task<Event> CreateEventAsync(CalendarService calendarService, Event requestBody, string calendarId);

        /// <summary>
        /// Deletes an event from the Google Calendar asynchronously.
        /// </summary>
        /// <param name="calendarService">The CalendarService instance used to interact with the Google Calendar API.</param>
        /// <param name="calendarId">The ID of the Google Calendar from which the event will be deleted.</param>
        /// <param name="eventId">The ID of the event to be deleted.</param>
        /// <returns>A task representing the asynchronous operation. The task result contains the result of the deletion.</returns>
        Task<string> DeleteEventAsync(CalendarService calendarService, string calendarId, string eventId);

        /// <summary>
        /// Updates an existing event in the Google Calendar asynchronously.
        /// </summary>
        /// <param name="calendarService">The CalendarService instance used to interact with the Google Calendar API.</param>
        /// <param name="requestBody">The updated event.</param>
        /// <param name="calendarId">The ID of the Google Calendar where the event is located.</param>
        /// <returns>A task representing the asynchronous operation. The task result contains the updated event.</returns>
        Task<Event> UpdateEventAsync(CalendarService calendarService, Event requestBody, string calendarId);

        /// <summary>
        /// Retrieves an event from the Google Calendar asynchronously.
        /// </summary>
        /// <param name="calendarService">The CalendarService instance used to interact with the Google Calendar API.</param>
        /// <param name="calendarId">The ID of the Google Calendar where the event is located.</param>
        /// <param name="eventId">The ID of the event to retrieve.</param>
        /// <returns>A task representing the asynchronous operation. The task result contains the retrieved event.</returns>
        Task<Event> GetEventAsync(CalendarService calendarService, string calendarId, string eventId);
    }
}
