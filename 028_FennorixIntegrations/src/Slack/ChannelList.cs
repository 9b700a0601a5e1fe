/*
 * Deserialization target for the channel listing, read by BotUser when it looks up a channel id by
 * exact name; only "name" and "id" are kept for each channel.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Fennorix.Integrations.Slack
{
  [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class ChannelList
    {
        [JsonProperty("channels")]
        public List<Channel> Channels { get; set; }
        /// <summary>
        /// A response without "channels" still leaves an empty, iterable list.
        /// </summary>
        public ChannelList()
        {
            Channels = new List<Channel>();
        }

        [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
        public class Channel
        {
            [JsonProperty("name")]
            public string Name { get; set; }
            [JsonProperty("id")]
            public string Id { get; set; }
        }
    }
}
