/*
 * Holds a token endpoint's JSON reply; Newtonsoft.Json fills it by the snake_case names given in
 * JsonProperty attributes.
 */
using System;
using Newtonsoft.Json;

namespace Fennorix.Steps.RunTime.Integrations.OAuth
{
    [Serializable]
    public class GetAccessTokenResponse
    {
        string accessToken;
        double expiresIn;
        string scope;
        string tokenType;

        [JsonProperty("access_token")]
        public string AccessToken
        {
            get { return accessToken; }
            set { accessToken = value; }
        }

        /// <summary>
        /// Under the OAuth2 standard this is the token lifetime in seconds; it is kept as a double.
        /// </summary>
        [JsonProperty("expires_in")]
        public double ExpiresIn
        {
            get { return expiresIn; }
            set { expiresIn = value; }
        }

        /// <summary>
        /// No JsonProperty here, so Newtonsoft.Json's case-insensitive name matching binds the
        /// reply's "scope" field.
        /// </summary>
        public string Scope
        {
            get { return scope; }
            set { scope = value; }
        }

        [JsonProperty("token_type")]
        public string TokenType
        {
            get { return tokenType; }
            set { tokenType = value; }
        }
    }
}
