/*
 * Supplies output-cache keys by handing each request's action context to
 * CacheHelper.CreateGlobalLanguageCacheKey, which alone decides the key.
 */
namespace Fennorix.API.Common.Cache
{
    #region namespaces

    using Attributes;

    using System.Net.Http.Headers;
    using System.Web.Http.Controllers;
    using WebApi.OutputCache.V2;

    #endregion

    public class GlobalLanguageCacheKeyGenerator : ICacheKeyGenerator
    {
        public string MakeCacheKey(HttpActionContext context, MediaTypeHeaderValue mediaType,
            bool excludeQueryString = false)
        {
            // The media type and excludeQueryString arguments are not passed on.
            return CacheHelper.CreateGlobalLanguageCacheKey(context);
        }
    }
}
