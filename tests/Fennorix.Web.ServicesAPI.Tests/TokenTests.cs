using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.Web.ServicesAPI.Tests
{
    public class TokenTests
    {
        private const string LinkCall = "api/WebLink/HasUserPermissionsToSeeLink?linkUrl=http%3A%2F%2Fexample";

        private static readonly HttpClient Client = new HttpClient { BaseAddress = new Uri(Services.RestApiUrl), Timeout = TimeSpan.FromMinutes(2) };

        private static HttpResponseMessage RequestToken(string password)
        {
            return Client.PostAsync("Token", new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "grant_type", "password" }, { "userLogon", "administrator" }, { "password", password }, { "tenantId", Services.TenantId }
            })).Result;
        }

        private static HttpResponseMessage Call(string token)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, LinkCall);
            request.Headers.Authorization = token == null ? null : new AuthenticationHeaderValue("Bearer", token);
            return Client.SendAsync(request).Result;
        }

        [Fact]
        public void TheAdministratorsTokenCallsTheBackendAsTheAdministrator()
        {
            var reply = RequestToken("Fennorix.2026");
            var token = JObject.Parse(reply.Content.ReadAsStringAsync().Result);

            Assert.Equal(HttpStatusCode.OK, reply.StatusCode);
            Assert.Equal("bearer", (string)token["token_type"]);
            Assert.Equal(24 * 3600, (int)token["expires_in"]);
            var answer = Call((string)token["access_token"]);
            Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
            Assert.Equal("true", answer.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void AWrongPasswordGetsNoTokenAndACallWithoutAValidTokenIsRefused()
        {
            var reply = RequestToken("wrong");
            var error = JObject.Parse(reply.Content.ReadAsStringAsync().Result);

            Assert.Equal(HttpStatusCode.BadRequest, reply.StatusCode);
            Assert.Equal("invalid_grant", (string)error["error"]);
            Assert.Equal(HttpStatusCode.Unauthorized, Call(null).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, Call("bm90IGEgdG9rZW4").StatusCode);
        }
    }
}
