/*
 * Exchanges a refresh token for a new access token at the Microsoft identity platform token
 * endpoint, and serves both OneDrive and SharePoint. It posts a form-encoded refresh_token grant
 * with the client id and secret from the base class's lazily loaded Configuration. The JSON reply
 * is deserialized into GetAccessTokenResponse.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Fennorix.Steps.RunTime.Integrations.OAuth
{
    public class MicrosoftOAuthService : OAuthServiceBase
    {
        /// <summary>
        /// The "common" path segment is the Microsoft identity platform's multi-tenant endpoint, so
        /// one configuration serves accounts from any directory.
        /// </summary>
        readonly string tokenUrl = "https://login.microsoftonline.com/common/oauth2/v2.0/token";

        public MicrosoftOAuthService() : base() { }

        public async override Task<GetAccessTokenResponse> GetAccessToken(string refreshToken)
        {
            HttpClient httpClient = new HttpClient();

            HttpResponseMessage response = await httpClient.SendAsync(BuildAccessTokenRequest(refreshToken));

            string responseContent = await response.Content.ReadAsStringAsync();

            return JsonConvert.DeserializeObject<GetAccessTokenResponse>(responseContent);
        }

        HttpRequestMessage BuildAccessTokenRequest(string refreshToken)
        {
            // The first read of Configuration loads the section chosen by the name
            // "MicrosoftOAuthService".
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("client_id", Configuration.ClientId),
                new KeyValuePair<string, string>("client_secret", Configuration.ClientSecret),
                new KeyValuePair<string, string>("refresh_token", refreshToken),
                new KeyValuePair<string, string>("grant_type", "refresh_token"),
            };

            return new HttpRequestMessage(HttpMethod.Post, tokenUrl)
            {
                Content = new FormUrlEncodedContent(parameters)
            };
        }
    }
}
