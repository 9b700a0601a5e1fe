using Newtonsoft.Json;

namespace Fennorix.Mvc.Models.OAuth
{
    /// <summary>
    /// The token endpoint's reply to an authorization code, mapped by its JSON names.
    /// </summary>
    public class AccessTokenResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }
    }
}
