using System.Net.Http.Headers;
using System.Web.Http.Controllers;
using WebApi.OutputCache.V2;

namespace Fennorix.API.Common
{
    /// <summary>
    /// Cache key generator that keeps one entry per tenant and query.
    /// </summary>
    public class TenantCacheKeyGenerator : ICacheKeyGenerator
    {
        public string MakeCacheKey(HttpActionContext context, MediaTypeHeaderValue mediaType, bool excludeQueryString = false)
        {
            return CacheHelper.CreateTenantCacheKey(context);
        }
    }
}
