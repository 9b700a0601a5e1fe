using Fennorix.Integrations.Properties;
using Qframework.Common.Exceptions;
using System;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fennorix.Integrations.Slack { 
    /// <summary>
    /// Represents a service for posting messages to Slack channels.
    /// </summary>
    public class ChannelWebhook
    { 
        private readonly ISlackServiceWebhook _slackServiceWebhook;
           
        /// <summary>
        /// Initializes a new instance of the ChannelWebhook class with the specified webhook URL.
        /// </summary>
        /// <param name="webhookUrl">The webhook URL for the Slack channel.</param>
        /// <exception cref="FunctionalException">Thrown when webhookUrl is null or empty.</exception>
        public ChannelWebhook(string webhookUrl)
        {
            // Checked before the service is built, so no URI is ever made from an empty webhook
            // URL.
            if (string.IsNullOrEmpty(webhookUrl))
                throw new FunctionalException(String.Format(Resources.ParameterShouldntBeEmpty, "Webhook"));
            _slackServiceWebhook = new SlackServiceWebhook();
            _slackServiceWebhook.InitializeChannelWebhook(webhookUrl);
        }
        /// <summary>
        /// Initializes a new instance of the ChannelWebhook class with the specified Slack service webhook.
        /// </summary>
        /// <param name="slackServiceWebhook">Webhook service of the channel.</param>
        public ChannelWebhook(ISlackServiceWebhook slackServiceWebhook)
        {
            // The service passed in is used as given; this constructor does not initialize it with
            // a URL.
            _slackServiceWebhook = slackServiceWebhook;
        }

        /// <summary>
        /// Sends a message to the Slack channel asynchronously.
        /// </summary>
        /// <param name="message">The message to be sent.</param>
        public async Task PostMessageAsync(string message)
        {
            
           if (string.IsNullOrEmpty(message))
              throw new FunctionalException(Resources.ParameterMessageShouldntBeEmpty);
            // Serializing through an anonymous object escapes quotes and newlines in the message
            // text.
            var messagePost = new { text = message };
            string json = JsonConvert.SerializeObject(messagePost);
            await _slackServiceWebhook.PostMessage(json);
        }
        /// <summary>
        /// Sends a message to the Slack channel synchronously.
        /// </summary>
        /// <param name="message">The message to be sent.</param>
        public void PostMessage(string message)
        {
          // Blocks on the thread pool task; any failure surfaces wrapped in an AggregateException.
          Task.Run(async () => await PostMessageAsync(message)).Wait();
        }

    /// <summary>
    /// Sends a formatted message to the Slack channel asynchronously.
    /// </summary>
    /// <param name="json">The formatted message in JSON.</param>
    public async Task PostMessageFormattedAsync(string json)
    {
      if (string.IsNullOrEmpty(json))
        throw new FunctionalException(String.Format(Resources.ParameterShouldntBeEmpty, "JSON"));
      try
      {
        // Parsed only to reject malformed JSON before sending; the original string is what gets
        // posted.
        JObject jsonNode = Newtonsoft.Json.Linq.JObject.Parse(json);
        await _slackServiceWebhook.PostMessage(json);
      }
      catch (JsonException)
      {
        throw new FunctionalException(Resources.InvalidJSON);
      }
    }
        /// <summary>
        /// Sends a formatted message to the Slack channel synchronously.
        /// </summary>
        /// <param name="message">The formatted message in JSON.</param>
        public void PostMessageFormatted(string message)
        {
        Task.Run(async () => await PostMessageFormattedAsync(message)).Wait();
        }
    }
}
