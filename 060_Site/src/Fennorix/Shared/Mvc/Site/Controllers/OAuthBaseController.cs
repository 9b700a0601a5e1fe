/*
 * Runs an OAuth authorization-code flow over three requests. Authorization sends the browser to
 * the provider using values from the subclass's Configuration. The provider returns to
 * AuthorizationCallback, which decrypts the state back into the handler URL and forwards the code
 * to it. HandleAuthorizationResponse checks the nonce that GetStateValue stored in the session,
 * posts the code to the token endpoint and renders RefreshTokenRedirect.cshtml with a success or
 * error model. Subclasses supply Configuration and may change the token parameters or the redirect
 * model.
 */
using Newtonsoft.Json;
using Fennorix.Mvc.Configuration;
using Fennorix.Mvc.Models.OAuth;
using Fennorix.Mvc.SessionManagement;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Common.Security.Cryptography;
using Qframework.Web.Mvc.SessionManagement;
using System;
using System.Collections.Generic;
using System.Net.Http;
using HttpMethod = System.Net.Http.HttpMethod;
using System.Security.Authentication;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using static Qframework.Web.Mvc.Helpers.WebConfigurationHelper;

namespace Fennorix.Shared.Mvc.Site.Controllers
{
    public abstract class OAuthBaseController<TSession> : Controller
        where TSession : FennorixSessionBase
    {
        /// <summary>
        /// Session key that GetStateValue writes and HandleAuthorizationResponse reads once and
        /// removes.
        /// </summary>
        private const string StateNonceKey = "OAuthStateNonce";
        protected abstract OAuthConfiguration Configuration { get; }
        protected FennorixSessionBaseManager<TSession> SessionManager { get; set; }
        protected string AuthorizationUrl
        {
            get
            {
                // Configuration.AuthorizationUrl is used as a prefix with nothing added, so it
                // must already end in "?" or "&". Only redirect_uri and state are URL-encoded;
                // response_type, client_id and scope go in as they are.
                return $"{Configuration.AuthorizationUrl}response_type={Configuration.ResponseType}&redirect_uri={HttpUtility.UrlEncode(Configuration.RedirectUri)}&client_id={Configuration.ClientId}&scope={Configuration.Scope}&state={HttpUtility.UrlEncode(Configuration.State)}";
            }
        }

        /// <summary>
        /// Any exception raised while building the URL is shown through the error view instead of a
        /// redirect.
        /// </summary>
        public ActionResult Authorization()
        {
            try
            {
                return Redirect(AuthorizationUrl);
            }
            catch (Exception ex)
            {
                return OnErrorRedirect(ex.Message);
            }
        }

        /// <summary>
        /// Anonymous because the provider's redirect calls it. Exceptions from validation or state
        /// decryption are not caught here.
        /// </summary>
        [AllowAnonymous]
        public RedirectResult AuthorizationCallback()
        {
            ValidateAuthorizationResponse();
            var handleAuthorizationResponseUrl = GetHandleAuthorizationResponseUrlFromState();
            return Redirect(handleAuthorizationResponseUrl);
        }

        public async Task<ViewResult> HandleAuthorizationResponse(string code)
        {
            var expectedNonce = Session[StateNonceKey] as string;
            // The nonce is removed before the comparison, so each state works only once, and a
            // repeated callback finds no nonce and gets the error view.
            Session.Remove(StateNonceKey);
            // The empty check stops a missing session value from matching a missing query value.
            if (string.IsNullOrEmpty(expectedNonce) || expectedNonce != Request.QueryString["nonce"]) return OnErrorRedirect();
            try
            {
                // Failures in the token exchange or in a subclass's user lookup end in the catch
                // below, which traces them and shows the error model.
                var accessTokenResponse = await GetAccessToken(code);
                var refreshTokenModel = await GetRedirectModel(accessTokenResponse);
                return View("~/Views/Shared/RefreshTokenRedirect.cshtml", refreshTokenModel);
            }
            catch (Exception ex)
            {
                Tracer.Instance.Trace(ex.Message, ex);
                return OnErrorRedirect(ex.Message);
            }
        }

        private void ValidateAuthorizationResponse()
        {
            var error = Request.QueryString["error"];
            if (!string.IsNullOrEmpty(error)) throw new FunctionalException(error);

            var state = Request.QueryString["state"];
            // State must be present, because GetHandleAuthorizationResponseUrlFromState decrypts
            // it next.
            if (string.IsNullOrEmpty(state)) throw new FunctionalException(error);
        }

        private async Task<AccessTokenResponse> GetAccessToken(string code)
        {
            using (var handler = new HttpClientHandler() { SslProtocols = SslProtocols.Tls12 })
            {
                using (var client = new HttpClient(handler))
                {
                    client.DefaultRequestHeaders.Add("Accept", "application/json");

                    var request = GetAccessTokenRequest(code);

                    var response = await client.SendAsync(request);
                    if (!response.IsSuccessStatusCode)
                    {
                        var errorContent = await response.Content.ReadAsStringAsync();
                        // A failing token endpoint produces a TechnicalException whose message is
                        // the response body.
                        throw new TechnicalException(errorContent);
                    }
                    var content = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<AccessTokenResponse>(content);
                }
            }
        }

        private HttpRequestMessage GetAccessTokenRequest(string code)
        {
            var parameters = GetAccessTokenRequestParameters();
            // The code is added to a fresh list from GetAccessTokenRequestParameters, and the
            // result is posted form-urlencoded to Configuration.TokenUrl.
            parameters.Add(new KeyValuePair<string, string>("code", code));
            var request = new HttpRequestMessage(HttpMethod.Post, Configuration.TokenUrl)
            {
                Content = new FormUrlEncodedContent(parameters)
            };
            return request;
        }

        /// <summary>
        /// Overrides can add or replace fields. Each call must return a new list, because the
        /// caller appends the code to it.
        /// </summary>
        protected virtual List<KeyValuePair<string, string>> GetAccessTokenRequestParameters()
        {
            return new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("grant_type", "authorization_code"),
                new KeyValuePair<string, string>("client_id", Configuration.ClientId),
                new KeyValuePair<string, string>("redirect_uri", Configuration.RedirectUri)
            };
        }

        protected virtual async Task<RefreshTokenRedirectModel> GetRedirectModel(AccessTokenResponse accessTokenResponse)
        {
            // Without a refresh token the result is an error with an empty message. At this level
            // the username is always empty.
            if (string.IsNullOrEmpty(accessTokenResponse.RefreshToken)) return RefreshTokenRedirectModel.Error("");

            return RefreshTokenRedirectModel.Success(accessTokenResponse.RefreshToken, "");
        }

        protected string GetAuthorizationCallbackUrl()
        {
            var calbackUrl = new Uri(Request.Url, Url.Content("AuthorizationCallback")).ToString();
            // Replace swaps every occurrence of the host text, not only the authority, for the
            // configured authentication domain.
            return calbackUrl.Replace(Request.Url.Host.ToString(), GetOAuthAuthenticationDomain());
        }

        protected string GetStateValue()
        {
            var handleAuthorizationResponseUrl = new Uri(Request.Url, Url.Content(nameof(HandleAuthorizationResponse))).ToString();
            // State holds the handler URL plus tenantId and a nonce kept in the session, encrypted so
            // it cannot be read or changed in transit. The callback decrypts it to choose where to redirect.
            var nonce = Guid.NewGuid().ToString("N");
            // Overwrites any earlier nonce, so only the most recently issued state passes the
            // check.
            Session[StateNonceKey] = nonce;
            return EncryptionHelper.EncryptToString($"{handleAuthorizationResponseUrl}?tenantId={SessionManager.SessionTenantId}&nonce={nonce}");
        }

        private string GetHandleAuthorizationResponseUrlFromState()
        {
            var originalState = EncryptionHelper.DecryptToString(Request.QueryString["state"]);
            var handleAuthorizationResponseUriBuilder = new UriBuilder(originalState);
            var queryString = HttpUtility.ParseQueryString(handleAuthorizationResponseUriBuilder.Query);
            // Keeps tenantId and nonce from the decrypted URL and adds the provider's code. The result
            // looks like ".../HandleAuthorizationResponse?tenantId=5&nonce=...&code=abc".
            queryString["code"] = Request.QueryString["code"];
            // Assigning the parsed collection back re-encodes every value, including the
            // provider's code.
            handleAuthorizationResponseUriBuilder.Query = queryString.ToString();
            return handleAuthorizationResponseUriBuilder.ToString();
        }

        private ViewResult OnErrorRedirect(string error = "")
        {
            // Uses the same view as a success, with the model marked as an error and carrying the
            // message.
            return View("~/Views/Shared/RefreshTokenRedirect.cshtml", RefreshTokenRedirectModel.Error(error));
        }
    }
}
