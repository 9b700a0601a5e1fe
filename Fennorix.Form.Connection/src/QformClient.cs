using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Fennorix.Form.Dtos.Input;
using Fennorix.Form.Dtos.Output;
using Newtonsoft.Json;

namespace Fennorix.Form.Connection
{
    /// <summary>
    /// Calls the form-designer service for a signed-in designer: the site's authentication cookie and
    /// the session's tenant go with each request.
    /// </summary>
    public class QformClient
    {
        /// <summary>
        /// One HttpClient is shared by all instances so its connections are reused. Per-call
        /// headers therefore go on each request, not on the client.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();
        private readonly Uri baseUri;
        private readonly string authCookie;
        private readonly Guid tenantId;

        public QformClient(Uri baseUri, string authCookie, Guid tenantId)
        {
            this.baseUri = baseUri;
            this.authCookie = authCookie;
            this.tenantId = tenantId;
        }

        public async Task<ActionResultDto> CreateQform(CreateFormInputDto input)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, new Uri(baseUri, "api/Form/CreateForm"))
            {
                Content = new StringContent(JsonConvert.SerializeObject(input), Encoding.UTF8, "application/json")
            };
            request.Headers.Add("Cookie", authCookie);
            request.Headers.Add("TenantId", tenantId.ToString());
            using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
            {
                // Any non-success status throws HttpRequestException before the body is read.
                response.EnsureSuccessStatusCode();
                return JsonConvert.DeserializeObject<ActionResultDto>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
            }
        }
    }
}
