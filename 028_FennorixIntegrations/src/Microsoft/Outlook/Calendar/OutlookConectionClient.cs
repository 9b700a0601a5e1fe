/*
 * Implements the Graph calendar calls with an app-only client. CreateGraphClient signs in with the
 * MeetingManager's tenant, client id and secret. Each event call then addresses the organizer's
 * mailbox by OrganizerEmail, and update and cancel also select the event by MeetingID.
 */
using Microsoft.Graph;
using Microsoft.Graph.Models;
using Microsoft.Graph.Users.Item.Events.Item.Cancel;
using Azure.Identity;
using System.Threading.Tasks;

namespace Fennorix.Integrations.Microsoft.Outlook.Calendar
{
    public class OutlookConectionClient: IOutlookConectionClient
    {
        /// <summary>
        /// Create graph client with azure token
        /// </summary>
        /// <param name="meetingManager"></param>
        /// <returns></returns>
        public GraphServiceClient CreateGraphClient(MeetingManager meetingManager)
        {
            // The .default scope requests the application permissions already granted to the app,
            // which is needed for client secret sign-in.
            var scopes = new[] { "https://graph.microsoft.com/.default" };
            var options = new ClientSecretCredentialOptions
            {
                AuthorityHost = AzureAuthorityHosts.AzurePublicCloud,
            };
            var clientSecretCredential = new ClientSecretCredential(
            meetingManager.TenantID, meetingManager.ClientID, meetingManager.ClientSecretID, options);
            var graphClient = new GraphServiceClient(clientSecretCredential, scopes);

            return graphClient;
        }

        public async Task<Event> CreateEventClient(MeetingManager meetingManager, GraphServiceClient graphClient, Event requestBody)
        {
            var result = await graphClient.Users[meetingManager.OrganizerEmail].Events.PostAsync(requestBody, requestConfiguration =>
            {
                // This Prefer header makes Graph return the created event's times in UTC.
                requestConfiguration.Headers.Add("Prefer", "outlook.timezone=\"UTC\"");
            });
            return result;
        }

        public async Task<Event> UpdateEventClient(MeetingManager meetingManager, GraphServiceClient graphClient, Event requestBody)
        {
            // PATCH changes only the properties set on requestBody and returns the updated event.
            var result = await graphClient.Users[meetingManager.OrganizerEmail].Events[meetingManager.MeetingID].PatchAsync(requestBody);
            return result;
        }

        public async Task CancelEventClient(MeetingManager meetingManager, GraphServiceClient graphClient, CancelPostRequestBody requestBody)
        {
            // Graph's cancel action sends a cancellation to attendees with the body's optional
            // comment and returns no content.
            await graphClient.Users[meetingManager.OrganizerEmail].Events[meetingManager.MeetingID].Cancel.PostAsync(requestBody);
        }
    }
}
