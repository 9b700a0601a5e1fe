using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Fennorix.Integrations.Properties;
using Qframework.Common.Exceptions;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Fennorix.Integrations.Slack {
    /// <summary>
    /// Represents a service for managing Slack channels and posting messages to them.
    /// </summary>
    public class SlackServiceWebhook : ISlackServiceWebhook
    {
        private string? WebhookUrl { get; set; }

        /// <summary>
        /// Initializes a new instance of the SlackServiceWebhook class.
        /// </summary>
        public SlackServiceWebhook()
        {
        }
    /// <summary>
    /// Initializes the ChannelWebhook with the provided webhook URL.
    /// </summary>
    /// <param name="webhookUrl">The webhook URL used for posting messages.</param>

    public void InitializeChannelWebhook(string webhookUrl)
      {
       WebhookUrl = webhookUrl;
     }
        /// <summary>
        /// Posts a message to a Slack channel.
        /// </summary>
        /// <param name="json">The message to be posted, in JSON.</param>
 public async Task PostMessage(string json)
  {
    using (HttpClient client = new HttpClient())
    {
      // Throws if InitializeChannelWebhook was never called, because the URL is then null.
      Uri endpoint = new Uri(WebhookUrl);
      StringContent content = new StringContent(json, Encoding.UTF8, "application/json");
      HttpResponseMessage response = await client.PostAsync(endpoint, content);
      // A webhook reply body is not inspected; only the status code decides success.
      if (response.IsSuccessStatusCode)
                    return;
      else if (500 <= (int)response.StatusCode || 400 > (int)response.StatusCode)
                throw new TechnicalException(Resources.ConnectionError);
      else
                throw new FunctionalException(Resources.InvalidConnectionData);
     }
  }

   }

}
