using System;
using System.Configuration;
using System.Net.Http;
using System.Text;
using Fennorix.EventHub.Connection.Interfaces;
using Fennorix.EventHub.Dtos.Package;
using Fennorix.EventHub.Dtos.TemplateVersion;
using Newtonsoft.Json;

namespace Fennorix.EventHub.Connection
{
    /// <summary>
    /// Posts each event as JSON to the event hub, at the URL of the application setting
    /// EventHubUrl followed by the event's name; without that setting no hub is configured and
    /// events are not sent.
    /// </summary>
    public class EventHubConnection : IEventHubConnection
    {
        public const string UrlSetting = "EventHubUrl";

        private static readonly HttpClient client = new HttpClient();

        public void NotifyPackageItemsUpdated(PackageItemsUpdatedEventDto eventDto)
        {
            Post("PackageItemsUpdated", eventDto);
        }

        public void NotifyStepsScopesUpdated(StepsScopesUpdatedEventDto eventDto)
        {
            Post("StepsScopesUpdated", eventDto);
        }

        private static void Post(string eventName, object eventDto)
        {
            string url = ConfigurationManager.AppSettings[UrlSetting];
            if (string.IsNullOrEmpty(url))
                return;
            var content = new StringContent(JsonConvert.SerializeObject(eventDto), Encoding.UTF8, "application/json");
            client.PostAsync(new Uri(new Uri(url.TrimEnd('/') + "/"), eventName), content).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
    }
}
