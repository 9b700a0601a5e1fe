/*
 * Posts a plain-text message to a Teams channel through its incoming webhook URL, blocking until
 * the HTTP call finishes.
 */
using Newtonsoft.Json;
using System.Net.Http;
using System.Text;

namespace Fennorix.Integrations.Microsoft.Teams
{
    public class ChannelWebhook
    {
        public string WebhookUrl { get; set; }

        public ChannelWebhook(string webhookUrl)
        {
            WebhookUrl = webhookUrl;
        }

        public void PostMessage(string message)
        {
            // SerializeObject quotes and escapes the message, so a message that contains quotes
            // still yields valid JSON.
            string json = "{\"text\": " + JsonConvert.SerializeObject(message) + "}";

            using (HttpClient client = new HttpClient())
            {
               HttpResponseMessage response = System.Threading.Tasks.Task.Run(async () => await client.PostAsync(WebhookUrl, new StringContent(json, Encoding.UTF8, "application/json"))).Result;
            }
        }
    }
}
