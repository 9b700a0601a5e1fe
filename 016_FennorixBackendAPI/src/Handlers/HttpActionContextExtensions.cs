using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Web.Http.Controllers;
using Newtonsoft.Json.Linq;

namespace Fennorix.Backend.API.Handlers
{
    /// <summary>
    /// Reads a request value by name: from the JSON body of a POST, else from the query string.
    /// </summary>
    public static class HttpActionContextExtensions
    {
        public static bool GetIsPost(this HttpMethod method)
        {
            return method == HttpMethod.Post;
        }

        public static T Get<T>(this HttpActionContext actionContext, string name, bool fromBody)
        {
            if (fromBody)
            {
                // This blocks on the body read, and every call parses the whole body again.
                var body = actionContext.Request.Content.ReadAsStringAsync().Result;
                // An empty body, or one that is not a JSON object, gives default(T). The name is
                // matched ignoring case.
                var token = string.IsNullOrWhiteSpace(body) ? null : (JToken.Parse(body) as JObject)?.GetValue(name, StringComparison.OrdinalIgnoreCase);
                return token == null ? default(T) : token.ToObject<T>();
            }

            var value = actionContext.Request.GetQueryNameValuePairs().FirstOrDefault(pair => string.Equals(pair.Key, name, StringComparison.OrdinalIgnoreCase)).Value;
            // The first matching pair wins. A missing name gives default(T), and present values
            // are converted with invariant culture.
            return value == null ? default(T) : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
