using System.Net.Http.Headers;
using System.Web.Http.Controllers;
using WebApi.OutputCache.V2;

namespace Fennorix.API.Common
{
    /// <summary>
    /// Cache key generator that every caller shares: one entry per query.
    /// </summary>
    public class GlobalCacheKeyGenerator : ICacheKeyGenerator
    {
        public string MakeCacheKey(HttpActionContext context, MediaTypeHeaderValue mediaType, bool excludeQueryString = false)
        {
            return CacheHelper.CreateGlobalCacheKey(context);
        }
    }
}
