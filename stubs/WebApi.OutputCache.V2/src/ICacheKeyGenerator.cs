// Stand-in for Strathweb CacheOutput (WebApi.OutputCache.V2), not served by the package registry
// here: the key of an action's cached reply.
using System.Net.Http.Headers;
using System.Web.Http.Controllers;

namespace WebApi.OutputCache.V2
{
    public interface ICacheKeyGenerator
    {
        string MakeCacheKey(HttpActionContext context, MediaTypeHeaderValue mediaType, bool excludeQueryString = false);
    }
}
