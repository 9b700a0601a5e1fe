/*
 * Defines the calls that build a Graph client and then create, update or cancel an event in an
 * organizer's calendar, taking organizer and meeting ids from the MeetingManager.
 */
using Microsoft.Graph;
using Microsoft.Graph.Models;
using Microsoft.Graph.Users.Item.Events.Item.Cancel;
using System.Threading.Tasks;

namespace Fennorix.Integrations.Microsoft.Outlook.Calendar
{
    public interface IOutlookConectionClient
    {
        /// <summary>
        /// The returned client is passed into each of the event methods below.
        /// </summary>
        GraphServiceClient CreateGraphClient(MeetingManager meetingManager);
        Task<Event> CreateEventClient(MeetingManager meetingManager, GraphServiceClient graphClient, Event requestBody);
        Task CancelEventClient(MeetingManager meetingManager, GraphServiceClient graphClient, CancelPostRequestBody requestBody);
        Task<Event> UpdateEventClient(MeetingManager meetingManager, GraphServiceClient graphClient, Event requestBody);
    }
}
