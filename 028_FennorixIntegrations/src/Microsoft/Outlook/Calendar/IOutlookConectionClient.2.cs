using Microsoft.Graph;
using Microsoft.Graph.Users.Item.Events.Item.Cancel;
using System.Threading.Tasks;

namespace Fennorix.Integrations.Microsoft.Outlook.Calendar
{
    public interface IOutlookConectionClient
    {
        GraphServiceClient CreateGraphClient(MeetingManager meetingManager);
        /// <summary>
        /// Each event call takes the client as well as the meeting manager, so one client from
        /// CreateGraphClient can be reused across calls.
        /// </summary>
        Task<global::Microsoft.Graph.Models.Event> CreateEventClient(MeetingManager meetingManager, GraphServiceClient graphClient, global::Microsoft.Graph.Models.Event requestBody);
        Task<global::Microsoft.Graph.Models.Event> UpdateEventClient(MeetingManager meetingManager, GraphServiceClient graphClient, global::Microsoft.Graph.Models.Event requestBody);
        Task CancelEventClient(MeetingManager meetingManager, GraphServiceClient graphClient, CancelPostRequestBody requestBody);
    }
}
