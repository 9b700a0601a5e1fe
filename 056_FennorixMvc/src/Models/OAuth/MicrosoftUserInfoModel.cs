/*
 * Maps the JSON fields id, mail and displayName onto a user model, with mail read into Email.
 */
using Newtonsoft.Json;

namespace Fennorix.Mvc.Models.OAuth
{
    public class MicrosoftUserInfoModel
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("mail")]
        public string Email { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }
    }
}
