/*
 * Maps the JSON token key to the Token string, its only field.
 */
using Newtonsoft.Json;

namespace Fennorix.Integrations.ILovePDF.Objects
{
    [JsonObject]
    public class TokenResponse
    {
        [JsonProperty("token")]
        public string Token { get; set; }
    }
}
