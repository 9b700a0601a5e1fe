using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Caching;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Qframework.Common.Exceptions;

namespace Qframework.Client
{
    /// <summary>
    /// Sends named actions to the back-end API over HTTP: {Url}/{Controller}/{actionName}. GET and
    /// DELETE carry the request's public properties in the query string, PUT and POST carry it as
    /// JSON. The session and tenant go out as the SessionId and TenantId headers (omitted when
    /// empty); the reply body is read as JSON into the asked type.
    /// </summary>
    public class HttpActionDispatcher : IActionDispatcher
    {
        public const string SessionIdHeader = "SessionId";
        public const string TenantIdHeader = "TenantId";

        /// <summary>
        /// The cache is shared by every dispatcher in the process.
        /// </summary>
        private static readonly MemoryCache ReplyCache = new MemoryCache("Qframework.Client.HttpActionDispatcher");
        private readonly HttpClient _httpClient;
        private readonly ServerConfig _config;
        private readonly Uri _root;

        public HttpActionDispatcher(ServerConfig config)
        {
            if (config == null || string.IsNullOrEmpty(config.Url))
            {
                throw new TechnicalException("The back-end API address is not configured.");
            }

            _config = config;
            // The trailing slash makes relative paths extend the root. Without it, a root ending
            // in "api" would lose that segment when combined with "Orders/List".
            _root = new Uri(config.Url.TrimEnd('/') + "/");
            // One HttpClient per dispatcher. A call that runs past TimeoutSeconds fails with a
            // cancellation exception.
            _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(config.TimeoutSeconds) };
        }

        public string ServerName => _root.Host;

        /// <summary>
        /// When the URL gives no port, this is the scheme's default.
        /// </summary>
        public int Port => _root.Port;

        #region IActionDispatcher

        /// <summary>
        /// These overloads pick the method from the request: GET when it is null, POST otherwise.
        /// </summary>
        public object ExecuteSync(string actionName, object req, Type responseType)
        {
            return ExecuteSync(actionName, req, responseType, Guid.Empty, Guid.Empty, DefaultMethod(req));
        }

        public object ExecuteSync(string actionName, object req, Type responseType, Common.HttpMethod method, Dictionary<string, string> customHeaders = null)
        {
            return ExecuteSync(actionName, req, responseType, Guid.Empty, Guid.Empty, method, customHeaders);
        }

        /// <summary>
        /// This form and the tenant-taking forms below send a tenant but never a session.
        /// </summary>
        public object ExecuteSync(string actionName, object req, Guid tenantId, Type responseType, Common.HttpMethod method, Dictionary<string, string> customHeaders = null)
        {
            return ExecuteSync(actionName, req, responseType, Guid.Empty, tenantId, method, customHeaders);
        }

        public T ExecuteSync<T>(string actionName, object req)
        {
            return (T)ExecuteSync(actionName, req, typeof(T));
        }

        public T ExecuteSync<T>(string actionName, object req, Guid tenantId, Common.HttpMethod method, Dictionary<string, string> customHeaders = null)
        {
            return (T)ExecuteSync(actionName, req, typeof(T), Guid.Empty, tenantId, method, customHeaders);
        }

        public async Task<T> ExecuteAsync<T>(string actionName, object req, Guid tenantId, Common.HttpMethod method, Dictionary<string, string> customHeaders = null)
        {
            return (T)await ExecuteAsync(actionName, req, typeof(T), Guid.Empty, tenantId, method, CancellationToken.None, customHeaders).ConfigureAwait(false);
        }

        public T ExecuteSync<T>(string actionName, object req, Guid sessionId)
        {
            return (T)ExecuteSync(actionName, req, typeof(T), sessionId);
        }

        public T ExecuteSync<T>(string actionName, object req, Guid sessionId, Guid tenantId, Common.HttpMethod method, Dictionary<string, string> customHeaders = null)
        {
            return (T)ExecuteSync(actionName, req, typeof(T), sessionId, tenantId, method, customHeaders);
        }

        public async Task<T> ExecuteAsync<T>(string actionName, object req, Guid sessionId, Guid tenantId, Common.HttpMethod method, Dictionary<string, string> customHeaders = null)
        {
            return (T)await ExecuteAsync(actionName, req, typeof(T), sessionId, tenantId, method, CancellationToken.None, customHeaders).ConfigureAwait(false);
        }

        public T ExecuteSync<T>(string actionName, object req, Guid sessionId, int clientCacheDuration)
        {
            return (T)ExecuteSync(actionName, req, typeof(T), sessionId, clientCacheDuration);
        }

        public T ExecuteSync<T>(string actionName, object req, Guid sessionId, Guid tenantId, int clientCacheDuration, Common.HttpMethod method, Dictionary<string, string> customHeaders = null)
        {
            return (T)ExecuteSync(actionName, req, typeof(T), sessionId, tenantId, clientCacheDuration, method, customHeaders);
        }

        public object ExecuteSync(string actionName, object req, Type responseType, Guid sessionId)
        {
            return ExecuteSync(actionName, req, responseType, sessionId, Guid.Empty, DefaultMethod(req));
        }

        public object ExecuteSync(string actionName, object req, Type responseType, Guid sessionId, Guid tenantId, Common.HttpMethod method, Dictionary<string, string> customHeaders = null)
        {
            // Blocks on the async path. ConfigureAwait(false) throughout keeps the continuation
            // off the caller's context, and GetResult rethrows the original exception, not an
            // AggregateException.
            return ExecuteAsync(actionName, req, responseType, sessionId, tenantId, method, CancellationToken.None, customHeaders).GetAwaiter().GetResult();
        }

        public object ExecuteSync(string actionName, object req, Type responseType, Guid sessionId, int clientCacheDuration)
        {
            return ExecuteSync(actionName, req, responseType, sessionId, Guid.Empty, clientCacheDuration, DefaultMethod(req));
        }

        /// <summary>
        /// The reply is kept for clientCacheDuration seconds under the action, request, session and
        /// tenant; a repeated call within that time is answered from the cache.
        /// </summary>
        public object ExecuteSync(string actionName, object req, Type responseType, Guid sessionId, Guid tenantId, int clientCacheDuration, Common.HttpMethod method, Dictionary<string, string> customHeaders = null)
        {
            // A zero or negative duration skips the cache.
            if (clientCacheDuration <= 0)
            {
                return ExecuteSync(actionName, req, responseType, sessionId, tenantId, method, customHeaders);
            }

            // The request is keyed by its JSON, so requests with equal content share an entry,
            // e.g. "POST|Orders|<session>|<tenant>|System.String|{...}". Custom headers are not
            // part of the key.
            var key = string.Join("|", method, actionName, sessionId, tenantId, responseType, JsonConvert.SerializeObject(req));
            // The reply is wrapped so a null reply can be cached too: MemoryCache rejects null
            // values and returns null for a miss.
            if (ReplyCache.Get(key) is CachedReply cached)
            {
                return cached.Value;
            }

            var value = ExecuteSync(actionName, req, responseType, sessionId, tenantId, method, customHeaders);
            // Expiry is absolute from now. Failed calls throw before this line, so they are never
            // cached. Two concurrent misses both reach the server, and the last write stays.
            ReplyCache.Set(key, new CachedReply { Value = value }, DateTimeOffset.UtcNow.AddSeconds(clientCacheDuration));
            return value;
        }

        public async Task<object> ExecuteAsync(string actionName, object req, Type responseType, Guid sessionId, Guid tenantId, Common.HttpMethod method, CancellationToken cancellationToken, Dictionary<string, string> customHeaders = null)
        {
            using (var request = BuildRequest(actionName, req, sessionId, tenantId, method, customHeaders))
            using (var response = await _httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false))
            {
                // The body is read before the status check so an error reply can supply the
                // exception message.
                var body = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    throw CreateException(response.StatusCode, body, actionName);
                }

                return ReadReply(body, responseType);
            }
        }

        #endregion

        /// <summary>
        /// The address of an action: a name with a path is taken from the API root, a bare name
        /// from the configured controller.
        /// </summary>
        public Uri GetActionUri(string actionName)
        {
            // Names with a slash, or any name when no controller is set, resolve from the root.
            // The leading slash is trimmed so they do not resolve from the host root. For example,
            // controller "Orders" with "List" gives "Orders/List", and "admin/Reset" stays
            // "admin/Reset".
            var path = actionName.Contains("/") || string.IsNullOrEmpty(_config.Controller)
                ? actionName.TrimStart('/')
                : _config.Controller.Trim('/') + "/" + actionName;
            return new Uri(_root, path);
        }

        internal HttpRequestMessage BuildRequest(string actionName, object req, Guid sessionId, Guid tenantId, Common.HttpMethod method, Dictionary<string, string> customHeaders)
        {
            var uri = GetActionUri(actionName);
            HttpRequestMessage request;
            switch (method)
            {
                case Common.HttpMethod.GET:
                case Common.HttpMethod.DELETE:
                    var query = ToQueryString(req);
                    // This replaces any query already on the address. An empty string leaves it
                    // without one.
                    var builder = new UriBuilder(uri) { Query = query };
                    request = new HttpRequestMessage(method == Common.HttpMethod.GET ? System.Net.Http.HttpMethod.Get : System.Net.Http.HttpMethod.Delete, builder.Uri);
                    break;
                // Every method but GET and DELETE carries a JSON body: PUT as Put, anything else
                // as Post. A null request sends an empty body.
                default:
                    request = new HttpRequestMessage(method == Common.HttpMethod.PUT ? System.Net.Http.HttpMethod.Put : System.Net.Http.HttpMethod.Post, uri)
                    {
                        Content = new StringContent(req == null ? string.Empty : JsonConvert.SerializeObject(req), Encoding.UTF8, "application/json")
                    };
                    break;
            }

            // Empty session and tenant ids are left out, not sent as zeros.
            if (sessionId != Guid.Empty)
            {
                request.Headers.Add(SessionIdHeader, sessionId.ToString());
            }

            if (tenantId != Guid.Empty)
            {
                request.Headers.Add(TenantIdHeader, tenantId.ToString());
            }

            // The invariant culture has an empty name, so "en" is sent then.
            request.Headers.AcceptLanguage.ParseAdd(CultureInfo.CurrentUICulture.Name.Length > 0 ? CultureInfo.CurrentUICulture.Name : "en");
            if (customHeaders != null)
            {
                foreach (var header in customHeaders)
                {
                    // The result is not checked. A header that is refused, such as a content
                    // header, is dropped silently, and a name already present gets a further
                    // value.
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }

            return request;
        }

        /// <summary>
        /// The request's public properties as query parameters; lists repeat the key, null values
        /// are left out and complex values go as JSON.
        /// </summary>
        internal static string ToQueryString(object req)
        {
            if (req == null)
            {
                return string.Empty;
            }

            var pairs = new List<string>();
            // Only readable public instance properties without index parameters are used, in the
            // order reflection returns them.
            foreach (var property in req.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                var value = property.GetValue(req, null);
                if (value == null)
                {
                    continue;
                }

                // Strings are excluded so they are not sent one character at a time. Ids = [1, 2]
                // gives "Ids=1&Ids=2", an empty list gives nothing, and a null item gives "Ids=".
                if (value is IEnumerable values && !(value is string))
                {
                    foreach (var item in values)
                    {
                        pairs.Add(Uri.EscapeDataString(property.Name) + "=" + Uri.EscapeDataString(FormatValue(item)));
                    }
                }
                else
                {
                    pairs.Add(Uri.EscapeDataString(property.Name) + "=" + Uri.EscapeDataString(FormatValue(value)));
                }
            }

            return string.Join("&", pairs);
        }

        /// <summary>
        /// The case order matters: DateTime, DateTimeOffset, Enum and Guid are also IFormattable
        /// and must match first. The invariant culture makes 1.5 read "1.5" whatever the UI
        /// culture.
        /// </summary>
        private static string FormatValue(object value)
        {
            switch (value)
            {
                case null:
                    return string.Empty;
                case string s:
                    return s;
                case DateTime d:
                    return d.ToString("o", CultureInfo.InvariantCulture);
                case DateTimeOffset o:
                    return o.ToString("o", CultureInfo.InvariantCulture);
                case Enum e:
                    // Enums go by name, not number.
                    return e.ToString();
                case Guid g:
                    return g.ToString();
                case bool b:
                    return b ? "true" : "false";
                case IFormattable f:
                    return f.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return JsonConvert.SerializeObject(value);
            }
        }

        private static object ReadReply(string body, Type responseType)
        {
            // No response type, or void, means nothing is read.
            if (responseType == null || responseType == typeof(void))
            {
                return null;
            }

            if (string.IsNullOrWhiteSpace(body))
            {
                // An empty body gives the type's default, 0 for int, so the caller's (T) cast does
                // not fail on null.
                return responseType.IsValueType ? Activator.CreateInstance(responseType) : null;
            }

            return JsonConvert.DeserializeObject(body, responseType);
        }

        /// <summary>
        /// 400 is a functional error, 401 and 403 a refused authorization, 404 a missing object and
        /// anything else a technical error; the message comes from the reply's Message when there
        /// is one.
        /// </summary>
        private static Exception CreateException(HttpStatusCode status, string body, string actionName)
        {
            string message = null;
            try
            {
                var json = string.IsNullOrWhiteSpace(body) ? null : JToken.Parse(body);
                // Lookup order is ExceptionMessage, then Message, then message. A JSON string body
                // is used as it is; an array or number gives none.
                message = json is JObject obj ? (string)(obj["ExceptionMessage"] ?? obj["Message"] ?? obj["message"]) : json?.Type == JTokenType.String ? (string)json : null;
            }
            catch (JsonException)
            {
                // A body that is not JSON becomes the message as it is.
                message = body;
            }

            // Without a message the fallback reads like "Orders: 500 (InternalServerError)".
            message = string.IsNullOrEmpty(message) ? string.Format("{0}: {1} ({2})", actionName, (int)status, status) : message;
            switch (status)
            {
                case HttpStatusCode.BadRequest:
                    return new FunctionalException(message);
                case HttpStatusCode.Unauthorized:
                case HttpStatusCode.Forbidden:
                    return new NotAuthorizedException(message);
                case HttpStatusCode.NotFound:
                    return new ObjectNotFoundException(message);
                default:
                    return new TechnicalException(message);
            }
        }

        private static Common.HttpMethod DefaultMethod(object req)
        {
            return req == null ? Common.HttpMethod.GET : Common.HttpMethod.POST;
        }

        /// <summary>
        /// The wrapper for cached replies, so that null values can be stored.
        /// </summary>
        private class CachedReply
        {
            public object Value { get; set; }
        }
    }
}
