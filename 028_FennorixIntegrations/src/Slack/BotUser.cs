using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Fennorix.Integrations.Properties;
using Qframework.Common.Exceptions;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Fennorix.Integrations.Slack { 
    /// <summary>
    /// Represents a service for posting messages to Slack channels.
    /// </summary>
    public class BotUser
    { 
        private readonly ISlackServiceBotUser _slackServiceBotUser;

        /// <summary>
        /// Initializes a new instance of the BotUser class with the specified OAuth token for a user and the bot user needs to be added to channels.
        /// </summary>
        /// <param name="userOAuthToken">OAuth Token of the user.</param>
        /// <exception cref="FunctionalException">Thrown when Token is null or empty.</exception>
        public BotUser(string userOAuthToken)
        {
        // Checked before the service is built, so an empty token never reaches an Authorization
        // header.
        if (string.IsNullOrEmpty(userOAuthToken))
         throw new FunctionalException(String.Format(Resources.ParameterShouldntBeEmpty, "Token"));
            _slackServiceBotUser = new SlackServiceBotUser();
            _slackServiceBotUser.InitializeBotUser(userOAuthToken);
        }

        /// <summary>
        /// Initializes a new instance of the BotUser class with the specified Slack service Bot user.
        /// </summary>
        /// <param name="slackServiceBotUser">Instance of SlackServiceBotUser.</param>
        public BotUser(ISlackServiceBotUser slackServiceBotUser)
        {
            // The service passed in is used as given; this constructor does not initialize it with
            // a token.
            _slackServiceBotUser = slackServiceBotUser;
        }

    /// <summary>
    /// Matches the name exactly and case-sensitively against the listed channels and returns the
    /// first hit; throws when the name is empty or no channel matches.
    /// </summary>
    private async Task<string> GetChannelIdAsync(string channelName)
        {
            if (string.IsNullOrEmpty(channelName))
               throw new FunctionalException(Resources.ParameterChannelNameShouldntBeEmpty);
            // The channel list is fetched again on every post, so each message costs two HTTP
            // calls.
            var channelList = await _slackServiceBotUser.ListChannels();
            foreach (var channel in channelList.Channels)
              if (channel.Name == channelName)
              {
                return channel.Id;
              }
          throw new FunctionalException((String.Format(Resources.ChannelWithNameNotFound, channelName)));

        }
    /// <summary>
    /// Sends a message to a specified channel asynchronously. The bot needs to be added to the channel.
    /// </summary>
    /// <param name="message">The message to be sent.</param>
    /// <param name="channelName">Channel name where the message will be sent.</param>
    /// <param name="replyId">The timestamp of the message to which the reply will be sent.</param>
    /// <returns>The server response message ID.</returns>
    public async Task<string> PostMessageAsync(string message, string channelName, string? replyId=null)
    {
      if (string.IsNullOrEmpty(message))
          throw new FunctionalException(Resources.ParameterMessageShouldntBeEmpty);
      // Trimming lets a name like " general " match; a null channelName throws here before the
      // empty check in GetChannelIdAsync.
      channelName=channelName.Trim();
      string idChannel = await GetChannelIdAsync(channelName);
      // thread_ts stays null when no replyId is given, which posts a new top-level message instead
      // of a thread reply.
      var messagePost = new { channel = idChannel, text = message, thread_ts = replyId };
      string json = JsonConvert.SerializeObject(messagePost);
      string replyIdTs = await _slackServiceBotUser.PostMessage(json);
      return replyIdTs;
    }
        /// <summary>
        /// Sends a message to a specified channel synchronously.
        /// </summary>
        /// <param name="message">The message to be sent.</param>
        /// <param name="channelName">Channel name where the message will be sent.</param>
        /// <param name="replyId">The timestamp of the message to which the reply will be sent.</param>
        /// <returns>The server response message ID.</returns>
     public string PostMessage(string message, string channelName, string? replyId = null)
      {
          // Runs the async method on the thread pool and blocks for the result; failures surface
          // wrapped in an AggregateException.
          return Task.Run(async () => await PostMessageAsync(message, channelName, replyId)).Result;
      }

    /// <summary>
    /// Sends a formatted message to a specified channel. The bot needs to be added to the channel.
    /// </summary>
    /// <param name="jsonMessage">The formatted message in JSON.</param>
    /// <param name="channelName">Channel name where the message will be sent.</param>
    /// <param name="replyId">The timestamp of the message to which the reply will be sent.</param>
    /// <returns>The server response message ID.</returns>
     public async Task<string> PostMessageFormattedAsync(string jsonMessage, string channelName, string? replyId = null)
     {
          if (string.IsNullOrEmpty(jsonMessage))
          throw new FunctionalException(String.Format(Resources.ParameterShouldntBeEmpty, "JSON"));
       // Trimmed for the same reason as the plain post, and the channel is resolved before the
       // JSON is parsed, so a bad channel name is reported first.
       channelName=channelName.Trim();
       string idChannel = await GetChannelIdAsync(channelName);
      try
      {
        JObject JsonChannels = JObject.Parse(jsonMessage);
        // Any channel already present in the caller's JSON is replaced by the resolved ID.
        JsonChannels["channel"] = idChannel;
        // thread_ts is only added when replyId has a value, so a thread_ts already in the caller's
        // JSON is kept otherwise.
        if (!string.IsNullOrEmpty(replyId))
        {
          JsonChannels["thread_ts"] = replyId;
        }
        string json = JsonConvert.SerializeObject(JsonChannels);
        string responseReplyId = await _slackServiceBotUser.PostMessage(json);
        return responseReplyId;
      }
      catch (JsonException)
      {
        throw new FunctionalException(Resources.InvalidJSON);
      }
        }
        /// <summary>
        /// Sends a formatted message to a specified channel synchronously.
        /// </summary>
        /// <param name="jsonMessage">The formatted message in JSON.</param>
        /// <param name="channelName">Channel name where the message will be sent.</param>
        /// <param name="replyId">The timestamp of the message to which the reply will be sent.</param>
        /// <returns>The server response message ID.</returns>
        public string PostMessageFormatted(string jsonMessage, string channelName, string? replyId = null)
        {
        return Task.Run(async () => await PostMessageFormattedAsync(jsonMessage, channelName,replyId)).Result;
        }

  }

}
