using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;

namespace Fennorix.BPM.Mvc
{
    /// <summary>
    /// Posts JSON to the routes of one REST API (protocol://server:port/group/route). A reply that
    /// is not a success is thrown as an HttpException with its status; a failed connection as an
    /// HttpRequestException.
    /// </summary>
    public class RESTApiDispatcher
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromMinutes(3) };
        private readonly Uri baseAddress;

        public RESTApiDispatcher(string serverName, string group, string protocol, int port)
        {
            baseAddress = new Uri(protocol + "://" + serverName + ":" + port + "/" + (string.IsNullOrEmpty(group) ? "" : group.Trim('/') + "/"));
        }

        public async Task<T> PostAsync<T>(string route, object body, Dictionary<string, string> headers, CancellationToken cancellationToken)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Post, new Uri(baseAddress, route)))
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                foreach (var header in headers)
                {
                    request.Headers.Add(header.Key, header.Value);
                }

                using (var response = await client.SendAsync(request, cancellationToken))
                {
                    var content = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new HttpException((int)response.StatusCode, content);
                    }

                    // A text reply that is not JSON (a BPMN document) is the answer as it stands.
                    if (typeof(T) == typeof(string) && !content.TrimStart().StartsWith("\""))
                    {
                        return (T)(object)content;
                    }

                    return JsonConvert.DeserializeObject<T>(content);
                }
            }
        }
    }
}
