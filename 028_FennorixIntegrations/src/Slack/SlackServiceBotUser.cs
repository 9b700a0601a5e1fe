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
    /// Represents a service for managing Slack channels and posting POST messages to them.
    /// </summary>
    public class SlackServiceBotUser : ISlackServiceBotUser
    {
        /// <summary>
        /// Stays null until InitializeBotUser is called; every request sends it as the Bearer
        /// token.
        /// </summary>
        private string? UserOAuthToken { get; set; }
        private const string UriPostMessage = "https://slack.com/api/chat.postMessage";
        private const string UriListChannels = "https://slack.com/api/conversations.list";
        /// <summary>
        /// Initializes a new instance of the SlackServiceBotUser class.
        /// </summary>
        public SlackServiceBotUser()
        {
        }
    /// <summary>
    /// Initializes the bot user with the provided OAuth token and the bot user needs to be added to channels.
    /// </summary>
    /// <param name="userOAuthToken">The OAuth token used for authentication.</param>
    public void InitializeBotUser(string userOAuthToken)
      {
          UserOAuthToken = userOAuthToken;
      }


    /// <summary>
    /// Lists the available Slack channels.
    /// </summary>
    /// <returns>A Task representing the asynchronous operation. Returns the list of available Slack channels.</returns>
    public async Task<ChannelList> ListChannels()
    {
      // A new HttpClient is created and disposed on every call.
      using (HttpClient client = new HttpClient())
      {
        client.DefaultRequestHeaders.Add("Authorization", "Bearer " + UserOAuthToken);
        HttpResponseMessage response = await client.GetAsync(UriListChannels);
        if (response.IsSuccessStatusCode)
        {
          // The body is read twice, once for the ok flag and once for the channels.
          var errorResponse = JsonConvert.DeserializeObject<ErrorResponse>(await response.Content.ReadAsStringAsync());
          if (!errorResponse.Ok)
          {
            // Any ok=false reply is reported as an invalid token, whatever error text it carries.
            throw new FunctionalException(Resources.InvalidApiToken);
          }
          return JsonConvert.DeserializeObject<ChannelList>(await response.Content.ReadAsStringAsync())!;

        }
        else if (500 <= (int)response.StatusCode || 400 > (int)response.StatusCode)
        {
          throw new TechnicalException(Resources.ConnectionError);
        }
        else
        {
          throw new FunctionalException(Resources.InvalidConnectionData); ;
        }
      }
    }
        /// <summary>
        /// Posts a POST message to a Slack channel.
        /// </summary>
        /// <param name="json">The message to be posted, in JSON.</param>
        /// <returns>The timestamp of the posted message.</returns>

        public async Task<string> PostMessage(string json)
     {
          using (HttpClient client = new HttpClient())
          {
            Uri endpoint = new Uri(UriPostMessage);
            StringContent content = new StringContent(json, Encoding.UTF8, "application/json");
          // Add the bot user token as an authorization header
          client.DefaultRequestHeaders.Add("Authorization", "Bearer " + UserOAuthToken);
           HttpResponseMessage response = await client.PostAsync(endpoint, content);
           if (response.IsSuccessStatusCode)
           {
              // Blocks on the body read inside an async method.
              string responsePayload = response.Content.ReadAsStringAsync().Result;
              JObject jsonResponse = JObject.Parse(responsePayload);
              if ((bool?)jsonResponse["ok"] == false)
              {
                throw new FunctionalException((string?)jsonResponse["error"] ?? Resources.InvalidConnectionData);
              }
              // Returns the message timestamp, which the caller can pass back as replyId to post
              // in a thread; an ok=false reply raises a FunctionalException with the API's error text.
              return (jsonResponse["ts"]!).ToString();
            }

            else if (500 <= (int)response.StatusCode || 400> (int)response.StatusCode)
                throw new TechnicalException(Resources.ConnectionError);
            else
                throw new FunctionalException(Resources.InvalidConnectionData);
          }
     }
  }

}
