/*
 * Exchanges a refresh token for a new access token at Google's OAuth2 token endpoint, in the same
 * way as the Dropbox and Microsoft services. It posts a form-encoded refresh_token grant carrying
 * the client id and secret from the base class's lazily loaded Configuration, then deserializes
 * the JSON reply into GetAccessTokenResponse.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;

namespace Fennorix.Steps.RunTime.Integrations.OAuth
{
    public class GoogleDriveOAuthService : OAuthServiceBase
    {
        readonly string tokenUrl = "https://oauth2.googleapis.com/token";

        public GoogleDriveOAuthService() : base() { }

        public override async System.Threading.Tasks.Task<GetAccessTokenResponse> GetAccessToken(string refreshToken)
        {
            HttpClient client = new HttpClient();

            // The reply body is read as text and handed straight to the JSON deserializer.
            var response = await client.SendAsync(BuildAccessTokenRequest(refreshToken));
            var json = await response.Content.ReadAsStringAsync();

            return JsonConvert.DeserializeObject<GetAccessTokenResponse>(json);
        }

        HttpRequestMessage BuildAccessTokenRequest(string refreshToken)
        {
            // The first read of Configuration triggers loading of the Google Drive section chosen
            // by this class's name.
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
