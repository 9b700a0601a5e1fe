/*
 * Sends JSON POST requests to the OpenAI moderation and chat completion endpoints with the API key
 * as a bearer token, and deserializes each reply into the requested type. Both public methods go
 * through the same Post helper.
 */
using Newtonsoft.Json;
using Fennorix.Integrations.Common;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Fennorix.Integrations.OpenAI
{
    public class OpenAIClient : IOpenAIClient
    {
        private const string ModerationsEndpoint = "https://api.openai.com/v1/moderations";
        private const string CompletionsEndpoint = "https://api.openai.com/v1/chat/completions";

        private readonly string _apiKey;

        public OpenAIClient(string apiKey)
        {
            _apiKey = apiKey;
        }

        public async Task<ModerationResponse> Moderate(ModerationRequest request)
        {
            return await Post<ModerationResponse>(ModerationsEndpoint, request);
        }

        public async Task<ChatResponse> ChatCompletion(ChatRequest request)
        {
            return await Post<ChatResponse>(CompletionsEndpoint, request);
        }

        /// <summary>
        /// Creates a new HttpClient for each call and disposes of it afterwards. A non-success
        /// status throws the exception that HttpResponseHelpers builds from the response, which
        /// OpenAIIntegration maps to its own types. A successful body is parsed as T with no
        /// further checks.
        /// </summary>
        private async Task<T> Post<T>(string endpoint, object request)
        {
            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", _apiKey);

                StringContent content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await client.PostAsync(endpoint, content);

                if (response.IsSuccessStatusCode == false)
                {
                    throw await HttpResponseHelpers.GetIntegrationException(response);
                }

                string json = await response.Content.ReadAsStringAsync();
                
                return JsonConvert.DeserializeObject<T>(json);
            }
        }
    }
}
