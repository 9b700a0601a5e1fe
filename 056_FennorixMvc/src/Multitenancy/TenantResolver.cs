using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Fennorix.Mvc.Actions;
using Qframework.Common;
using Qframework.Common.Multitenancy;
using Qframework.Web.Mvc.SessionManagement;
using Qframework.Web.Shared.Resources.Properties;

namespace Fennorix.Mvc.Multitenancy
{
    /// <summary>
    /// New strategy for multi tenant identification:
    /// - If configuration for identifying tenants by its base path url is enabled, check cache to resolve the base url and return creation details if found
    /// - If not found, resolve the base url from the database and load it into cache. - go to 3.
    /// - If the base url is found in database anymore or config parameter is disabled:
    /// --> - Resolve the tenant from Url parameter or Cookie. If both are empty, use default tenant.
    /// </summary>
    public static class TenantResolver
    {
        /// <summary>
        /// Minutes before the same host may force another reload of the tenant map.
        /// </summary>
        private const int UPDATE_TENANTS_PATH_TIMEOUT = 10;
        /// <summary>
        /// Minutes the whole host-to-tenant map stays cached before a full reload.
        /// </summary>
        private const int TENANTS_PATH_TIMEOUT = 30;
        private const string TENANT_ID_KEY = "TenantId";

        private static DateTime updateTenantsTimeout;
        private static Dictionary<string, Guid> cachedTenantsBasePath;
        private static bool? _identifyTenantsByBasePathUrl;
        /// <summary>
        /// Host names are compared ignoring case, so differently cased hosts share one reload
        /// timestamp.
        /// </summary>
        private static readonly Dictionary<string, DateTime> updateCacheTimeoutByBasePath = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// One semaphore guards both caches; a single holder at a time for sync and async callers.
        /// </summary>
        private static readonly SemaphoreSlim accessCachedTenantsBasePathSemaphore = new SemaphoreSlim(1, 1);

        internal static SessionManagerBase SessionManager { get; set; }

        /// <summary>
        /// Set config keys like:
        /// - key="identifyTenantsByBasePathUrl" value="true" if the MVC Web app needs to identify the tenant using the url 
        ///         i.e. 'tenant1.example' --> <see cref="Guid"/>1
        ///              'tenant2.example' --> <see cref="Guid"/>2
        /// Otherwise the tenant is resolved by the session or the tenantId url parameter
        /// i.e. {ApplicationConfig.Instance.baseUrl}/Client/?<see cref="Guid"/>={<see cref="Guid"/>.ToString()}
        /// </summary>
        public static bool IdentifyTenantsByBasePathUrl
        {
            get
            {
                // The setting is read once and cached; before a SessionManager exists it returns
                // false without caching.
                if (SessionManager != null && !_identifyTenantsByBasePathUrl.HasValue)
                {
                    _identifyTenantsByBasePathUrl = new SecurityActions(SessionManager).IdentifyTenantsByBasePathUrl;
                }

                return _identifyTenantsByBasePathUrl.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Returns true if the web application needs to prioritize the tenant 
        /// where the logged in user to be exeecuted instead of obtaining it
        /// from the url base path or parameter
        /// </summary>
        private static bool PrioritizeSessionTenantOverUrl
        {
            get
            {
                return !IdentifyTenantsByBasePathUrl;
            }
        }

        public static async Task<Guid> GetRequestTenantIdOrDefaultAsync()
        {
            try
            {
                return await GetRequestTenantIdAsync();
            }
            catch (UnauthorizedAccessException)
            {
                return Guid.Empty;
            }
        }

        public static Guid GetRequestTenantIdOrDefault()
        {
            try
            {
                return GetRequestTenantId();
            }
            catch (UnauthorizedAccessException)
            {
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Get the current tenant based on base url or the session tenant
        /// I there's no base url tenant and the user is not logged in,
        /// gets the tenant id from the parameters or cookie
        /// </summary>
        /// <returns></returns>
        public static Guid GetRequestTenantId()
        {
            // The tenant is resolved once per request and stored in HttpContext.Items; later calls
            // return the same value.
            if (!HttpContext.Current.Items.Contains(TENANT_ID_KEY))
            {
                 HttpContext.Current.Items[TENANT_ID_KEY] = ResolveTenantId();
            }

            return (Guid)HttpContext.Current.Items[TENANT_ID_KEY];
        }

        public static async Task<Guid> GetRequestTenantIdAsync()
        {
            if (!HttpContext.Current.Items.Contains(TENANT_ID_KEY))
            {
                HttpContext.Current.Items[TENANT_ID_KEY] = await ResolveTenantIdAsync();
            }

            return (Guid)HttpContext.Current.Items[TENANT_ID_KEY];
        }

        private static Guid ResolveTenantId()
        {
            // With host-based identification on, the host wins over the logged-in user's tenant.
            return PrioritizeSessionTenantOverUrl && SessionManager.IsAuthenticated
                ? SessionManager.SessionTenantId
                : ResolveAnonymousTenantId();
        }

        private static async Task<Guid> ResolveTenantIdAsync()
        {
            return PrioritizeSessionTenantOverUrl && SessionManager.IsAuthenticated
                ? SessionManager.SessionTenantId
                : await ResolveAnonymousTenantIdAsync();
        }

        /// <summary>
        /// Try to resolve the tenant or return a default <see cref="TenantConfig.DefaultTenantId"/>
        /// </summary>
        /// <returns></returns>
        public static Guid ResolveAnonymousTenantId()
        {
            if (IdentifyTenantsByBasePathUrl)
            {
                var tenantId = GetTenantIdForBasePath();
                if (tenantId.HasValue)
                {
                    return tenantId.Value;
                }
            }

            return GetTenantFromUrlOrCookie();
        }

        /// <summary>
        /// Try to resolve the tenant or return a default <see cref="TenantConfig.DefaultTenantId"/>
        /// </summary>
        /// <returns></returns>
        public static async Task<Guid> ResolveAnonymousTenantIdAsync()
        {
            if (IdentifyTenantsByBasePathUrl)
            {
                var tenantId = await GetTenantIdForBasePathAsync();
                if (tenantId.HasValue)
                {
                    return tenantId.Value;
                }
            }

            return GetTenantFromUrlOrCookie();
        }

        /// <summary>
        /// Try to get the tenant from the url and then fallbacks to the cookie if exists
        /// </summary>
        /// <returns></returns>
        private static Guid GetTenantFromUrlOrCookie()
        {
            // Order: query string parameter, then cookie, then default tenant.
            var tenantIdFromUrl = GetTenantIdFromUrl();
            if (tenantIdFromUrl.HasValue)
            {
                return tenantIdFromUrl.Value;
            }

            var tenantIdFromCookie = GetTenantIdFromCookie(SessionManager.TenantCookieName);
            if (tenantIdFromCookie.HasValue)
            {
                return tenantIdFromCookie.Value;
            }

            // With host-based identification an unknown host with no parameter or cookie is
            // rejected instead of using the default tenant.
            if (IdentifyTenantsByBasePathUrl)
            {
                throw new UnauthorizedAccessException(Resources.TenantNotExtistOrIsDisabled);
            }

            return TenantConfig.DefaultTenantId;
        }

        /// <summary>
        /// Resolve if the <see cref="HttpRequest.Url"/> is a tenant and return the <see cref="Guid"/> related to it
        /// </summary>
        /// <returns>return the tenant <see cref="Guid"/> if exist</returns>
        private static Guid? GetTenantIdForBasePath()
        {
            var httpContext = HttpContext.Current;
            if (httpContext != null)
            {
                var urlsToTenants = GetTenantsBasePath();
                // Authority includes the port, e.g. host:8080, so keys must include a non-default
                // port.
                var basePathUrl = httpContext.Request.Url.Authority;
                if (urlsToTenants.TryGetValue(basePathUrl, out var tenantId))
                {
                    return tenantId;
                }
                else if (UpdateTenantsBasePathIfNotRepeated(basePathUrl) && GetTenantsBasePath().TryGetValue(basePathUrl, out tenantId))
                {
                    return tenantId;
                }
            }

            return null;
        }

        /// <summary>
        /// Resolve if the <see cref="HttpRequest.Url"/> is a tenant and return the <see cref="Guid"/> related to it
        /// </summary>
        /// <returns>return the tenant <see cref="Guid"/> if exist</returns>
        private static async Task<Guid?> GetTenantIdForBasePathAsync()
        {
            var httpContext = HttpContext.Current;
            if (httpContext != null)
            {
                var urlsToTenants = await GetTenantsBasePathAsync();
                var basePathUrl = httpContext.Request.Url.Authority;
                if (urlsToTenants.TryGetValue(basePathUrl, out var tenantId))
                {
                    return tenantId;
                }
                else if (await UpdateTenantsBasePathIfNotRepeatedAsync(basePathUrl) && (await GetTenantsBasePathAsync()).TryGetValue(basePathUrl, out tenantId))
                {
                    return tenantId;
                }
            }

            return null;
        }

        /// <summary>
        /// Get the tenant <see cref="Guid"/> from cookie
        /// </summary>
        /// <param name="cookieName">Cookie to find</param>
        /// <remarks>
        /// Esto ocurre en Controllers, Actions y en HttpRequest.
        /// Error: HttpException: An HttpRequest context is required to resolve the request metod.
        /// </remarks>
        /// <exception cref="HttpException">Thrown if not running in the context of a request.</exception>
        /// <returns>the tenant <see cref="Guid"/> if exist</returns>
        public static Guid? GetTenantIdFromCookie(string cookieName)
        {
            var httpContext = HttpContext.Current;
            if (httpContext != null)
            {
                var requestCookie = httpContext.Request.Cookies[cookieName];
                if (requestCookie != null && !string.IsNullOrEmpty(requestCookie.Value) && Guid.TryParse(requestCookie.Value, out var tenantId))
                {
                    return tenantId;
                }
            }

            return null;
        }

        /// <summary>
        /// Get the tenant <see cref="Guid"/> from the term TENANT_ID_KEY parameter
        /// </summary>
        /// <remarks>
        /// Esto ocurre en Controllers, Actions y en HttpRequest.
        /// Error: HttpException: An HttpRequest context is required to resolve the request metod.
        /// </remarks>
        /// <exception cref="HttpException">Thrown if not running in the context of a request.</exception>
        /// <returns>return the tenant <see cref="Guid"/> if exist</returns>
        public static Guid? GetTenantIdFromUrl()
        {
            var httpContext = HttpContext.Current;
            if (httpContext != null)
            {
                var tenant = httpContext.Request.QueryString[TENANT_ID_KEY];

                if (!string.IsNullOrEmpty(tenant) && Guid.TryParse(tenant, out var tenantId))
                {
                    return tenantId;
                }
            }

            return null;
        }

        /// <summary>
        /// Add a cookie with attributes like Expiration, domain related to the url parameters of this call
        /// </summary>
        /// <param name="cookieName">Cookie to add</param>
        /// <param name="tenantId"></param>
        /// <exception cref="HttpException">Thrown if not running in the context of a request.</exception>
        public static void AddTenantIdCookie(string cookieName, Guid tenantId)
        {
            var tenantCookie = new HttpCookie(cookieName, tenantId.ToString())
            {
                Expires = DateTime.Now.AddDays(7.0),
                Domain = HttpContext.Current?.Request?.Url.Host
            };
            HttpContext.Current.Response.Cookies.Add(tenantCookie);
        }

        /// <summary>
        /// Get the cache of <see cref="Guid"/> where the key is the base path url
        /// </summary>
        /// <returns>the cache of <see cref="Guid"/> where the key is the base path url</returns>
        private static Dictionary<string, Guid> GetTenantsBasePath()
        {
            accessCachedTenantsBasePathSemaphore.Wait();
            try
            {
                // Reloads when empty or older than TENANTS_PATH_TIMEOUT; clearing the per-host
                // timestamps lets unknown hosts retry after each full reload.
                if (cachedTenantsBasePath == null || updateTenantsTimeout < TimestampFactory.Instance.Now)
                {
                    var securityActions = new SecurityActions(SessionManager);
                    cachedTenantsBasePath = securityActions.GetTenantsBasePath();
                    updateTenantsTimeout = TimestampFactory.Instance.Now.AddMinutes(TENANTS_PATH_TIMEOUT);

                    updateCacheTimeoutByBasePath.Clear();
                }
            }
            finally
            {
                accessCachedTenantsBasePathSemaphore.Release();
            }

            // Returned after release, so callers may read a dictionary another request has just
            // replaced.
            return cachedTenantsBasePath;
        }

        /// <summary>
        /// Get the cache of <see cref="Guid"/> where the key is the base path url
        /// </summary>
        /// <returns>the cache of <see cref="Guid"/> where the key is the base path url</returns>
        private static async Task<Dictionary<string, Guid>> GetTenantsBasePathAsync()
        {
            await accessCachedTenantsBasePathSemaphore.WaitAsync();
            try
            {
                if (cachedTenantsBasePath == null || updateTenantsTimeout < TimestampFactory.Instance.Now)
                {
                    var securityActions = new SecurityActions(SessionManager);
                    cachedTenantsBasePath = await securityActions.GetTenantsBasePathAsync();
                    updateTenantsTimeout = TimestampFactory.Instance.Now.AddMinutes(TENANTS_PATH_TIMEOUT);

                    updateCacheTimeoutByBasePath.Clear();
                }
            }
            finally
            {
                accessCachedTenantsBasePathSemaphore.Release();
            }

            return cachedTenantsBasePath;
        }

        /// <summary>
        /// Try to update the tenants base path only if it is the first request of the url parameter
        /// </summary>
        /// <returns>return if the tenants base path cache has been updated</returns>
        private static bool UpdateTenantsBasePathIfNotRepeated(string basePathUrl)
        {
            accessCachedTenantsBasePathSemaphore.Wait();
            try
            {
                if (!updateCacheTimeoutByBasePath.TryGetValue(basePathUrl, out var updateTimeout) || updateTimeout < TimestampFactory.Instance.Now)
                {
                    var securityActions = new SecurityActions(SessionManager);
                    cachedTenantsBasePath = securityActions.GetTenantsBasePath();
                    var updateCacheTimeout = TimestampFactory.Instance.Now.AddMinutes(UPDATE_TENANTS_PATH_TIMEOUT);
                    updateCacheTimeoutByBasePath[basePathUrl] = updateCacheTimeout;
                    // A forced reload also restarts the full cache timeout.
                    updateTenantsTimeout = TimestampFactory.Instance.Now.AddMinutes(TENANTS_PATH_TIMEOUT);
                    return true;
                }
            }
            finally
            {
                accessCachedTenantsBasePathSemaphore.Release();
            }

            return false;
        }

        /// <summary>
        /// Try to update the tenants base path only if it is the first request of the url parameter
        /// </summary>
        /// <returns>return if the tenants base path cache has been updated</returns>
        private static async Task<bool> UpdateTenantsBasePathIfNotRepeatedAsync(string basePathUrl)
        {
            await accessCachedTenantsBasePathSemaphore.WaitAsync();
            try
            {
                if (!updateCacheTimeoutByBasePath.TryGetValue(basePathUrl, out var updateTimeout) || updateTimeout < TimestampFactory.Instance.Now)
                {
                    var securityActions = new SecurityActions(SessionManager);
                    cachedTenantsBasePath = await securityActions.GetTenantsBasePathAsync();
                    var updateCacheTimeout = TimestampFactory.Instance.Now.AddMinutes(UPDATE_TENANTS_PATH_TIMEOUT);
                    updateCacheTimeoutByBasePath[basePathUrl] = updateCacheTimeout;
                    updateTenantsTimeout = TimestampFactory.Instance.Now.AddMinutes(TENANTS_PATH_TIMEOUT);
                    return true;
                }
            }
            finally
            {
                accessCachedTenantsBasePathSemaphore.Release();
            }

            return false;
        }
    }
}
