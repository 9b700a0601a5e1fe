/*
 * Adds a user lookup to the shared OAuth flow for Microsoft sign-in. After the base class turns
 * the token response into a redirect model, an authorized result triggers a call to the Microsoft
 * Graph `me` endpoint with the access token. The email from that profile becomes the username in a
 * new success model that keeps the same refresh token.
 */
using Newtonsoft.Json;
using Fennorix.Mvc.Models.OAuth;
using Fennorix.Mvc.SessionManagement;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Web.Mvc.SessionManagement;
using System;
using System.Net.Http;
using HttpMethod = System.Net.Http.HttpMethod;
using System.Net.Http.Headers;
using System.Security.Authentication;
using System.Threading.Tasks;

namespace Fennorix.Shared.Mvc.Site.Controllers
{
    public abstract class MicrosoftOAuthController<TSession> : OAuthBaseController<TSession>
        where TSession : FennorixSessionBase
    {
        /// <summary>
        /// Graph endpoint for the signed-in user's profile; only its Email field is read from the
        /// JSON reply.
        /// </summary>
        readonly string UserInfoUrl = "https://graph.microsoft.com/v1.0/me";

        protected override async Task<RefreshTokenRedirectModel> GetRedirectModel(AccessTokenResponse accessTokenResponse)
        {
            var microsoftModel = await base.GetRedirectModel(accessTokenResponse);
            // An unauthorized base model goes back unchanged, so no Graph call is made with a
            // token that produced no refresh token.
            if (!microsoftModel.IsAuthorized) return microsoftModel;

            var username = await GetAuthorizedUser(accessTokenResponse.AccessToken);
            return RefreshTokenRedirectModel.Success(microsoftModel.RefreshToken, username);
        }

        private async Task<string> GetAuthorizedUser(string accessToken)
        {

            // The handler allows only TLS 1.2, and both handler and client are disposed after this
            // single request.
            using (var handler = new HttpClientHandler() { SslProtocols = SslProtocols.Tls12 })
            {
                using (var client = new HttpClient(handler))
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    var request = new HttpRequestMessage(HttpMethod.Get, UserInfoUrl);
                    var response = await client.SendAsync(request);
                    // A failing status turns the response body into a FunctionalException;
                    // HandleAuthorizationResponse catches it, traces it and renders the error
                    // model with that text.
                    if (!response.IsSuccessStatusCode)
                    {
                        var errorContent = await response.Content.ReadAsStringAsync();
                        throw new FunctionalException(errorContent);
                    }

                    var content = await response.Content.ReadAsStringAsync();
                    // The body is mapped onto MicrosoftUserInfoModel, and only its Email property
                    // leaves this method.
                    var userInfo = JsonConvert.DeserializeObject<MicrosoftUserInfoModel>(content);
                    return userInfo.Email;
                }
            }
        }
    }
}
