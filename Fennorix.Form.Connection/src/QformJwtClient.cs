using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Fennorix.Form.Connection
{
    /// <summary>
    /// Calls the form-designer service's form operations (api/Form/{Method}: simple arguments in the
    /// query, the rest as the JSON body, the JSON result back) with the token as its bearer.
    /// </summary>
    public class QformJwtClient : IQformJwtClient
    {
        /// <summary>
        /// One HttpClient shared by every instance; the token goes on each request, never on the
        /// client, so clients with different tokens can share it.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();
        private readonly Uri baseUri;
        private readonly string jwt;

        public QformJwtClient(Uri baseUri, string jwt)
        {
            this.baseUri = baseUri;
            this.jwt = jwt;
        }

        public Task UndoCheckOut(Guid tenantId, Guid versionId)
        {
            // Guids go into the query in their default hyphenated form.
            return Send<object>(HttpMethod.Post, "api/Form/UndoCheckOut?tenantId=" + tenantId + "&versionId=" + versionId, null);
        }

        public Task<List<MissingElementDto>> CheckIn(Guid tenantId, Guid versionId, List<StepRequirementsDto> steps)
        {
            return Send<List<MissingElementDto>>(HttpMethod.Post, "api/Form/CheckIn?tenantId=" + tenantId + "&versionId=" + versionId, steps);
        }

        public Task<List<GuidItemMapping>> CloneCustomForm(CloneFennorixFormDto cloneFennorixFormDto)
        {
            return Send<List<GuidItemMapping>>(HttpMethod.Post, "api/Form/CloneVersion", cloneFennorixFormDto);
        }

        public Task<string> GetCustomFormContentAsync(Guid formId)
        {
            return Send<string>(HttpMethod.Get, "api/Form/GetFormContent?id=" + formId, null);
        }

        public Task<List<GuidItemMapping>> ImportCustomForms(ImportVersionDto importVersionDto)
        {
            return Send<List<GuidItemMapping>>(HttpMethod.Post, "api/Form/ImportVersion", importVersionDto);
        }

        private async Task<T> Send<T>(HttpMethod method, string path, object body)
        {
            var request = new HttpRequestMessage(method, new Uri(baseUri, path));
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", jwt);
            if (body != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
            {
                // A non-success status throws here, before the body is read.
                response.EnsureSuccessStatusCode();
                string json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                // An empty body, as from UndoCheckOut, gives default(T) instead of a
                // deserialization error.
                return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
            }
        }
    }
}
