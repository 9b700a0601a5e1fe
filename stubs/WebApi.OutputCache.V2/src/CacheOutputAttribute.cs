// Stand-in for Strathweb CacheOutput (WebApi.OutputCache.V2), not served by the package registry
// here. A successful GET reply is kept in memory for ServerTimeSpan seconds under the key its
// CacheKeyGenerator makes, and a later request with that key is answered from it; the client may
// keep the reply for ClientTimeSpan seconds.
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Caching;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace WebApi.OutputCache.V2
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, AllowMultiple = false)]
    public class CacheOutputAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// The replies of every action, by key; RemoveStartsWith drops a family of keys.
        /// </summary>
        public static MemoryCache Store { get; } = new MemoryCache("WebApi.OutputCache.V2");

        private const string KeyProperty = "WebApi.OutputCache.V2.Key";

        public int ClientTimeSpan { get; set; }

        public int ServerTimeSpan { get; set; }

        public Type CacheKeyGenerator { get; set; }

        public static void RemoveStartsWith(string prefix)
        {
            foreach (var entry in Store)
            {
                if (entry.Key.StartsWith(prefix, StringComparison.Ordinal))
                {
                    Store.Remove(entry.Key);
                }
            }
        }

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            if (actionContext.Request.Method != HttpMethod.Get || ServerTimeSpan <= 0)
            {
                return;
            }

            // Without a key generator the key is the action's and its query's.
            var key = CacheKeyGenerator == null
                ? actionContext.ControllerContext.ControllerDescriptor.ControllerName + "-" + actionContext.ActionDescriptor.ActionName + actionContext.Request.RequestUri.Query
                : ((ICacheKeyGenerator)Activator.CreateInstance(CacheKeyGenerator)).MakeCacheKey(actionContext, new MediaTypeHeaderValue("application/json"));
            actionContext.Request.Properties[KeyProperty] = key;
            if (Store.Get(key) is CachedReply cached)
            {
                var response = actionContext.Request.CreateResponse(HttpStatusCode.OK);
                response.Content = new ByteArrayContent(cached.Body);
                response.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(cached.ContentType);
                SetClientCache(response);
                actionContext.Response = response;
            }
        }

        public override async Task OnActionExecutedAsync(HttpActionExecutedContext actionExecutedContext, CancellationToken cancellationToken)
        {
            var response = actionExecutedContext.Response;
            if (response == null || !response.IsSuccessStatusCode || !actionExecutedContext.Request.Properties.TryGetValue(KeyProperty, out var key))
            {
                return;
            }

            if (response.Content != null)
            {
                var body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                var contentType = response.Content.Headers.ContentType?.ToString() ?? "application/json";
                Store.Set((string)key, new CachedReply { Body = body, ContentType = contentType }, DateTimeOffset.UtcNow.AddSeconds(ServerTimeSpan));
            }

            SetClientCache(response);
        }

        private void SetClientCache(HttpResponseMessage response)
        {
            if (ClientTimeSpan > 0)
            {
                response.Headers.CacheControl = new CacheControlHeaderValue { MaxAge = TimeSpan.FromSeconds(ClientTimeSpan), Private = true };
            }
        }

        private class CachedReply
        {
            public byte[] Body { get; set; }

            public string ContentType { get; set; }
        }
    }
}
