using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Qframework.Common;

namespace Qframework.Client
{
    /// <summary>
    /// The web sites' client of the back-end API. Each call names a back-end operation and passes
    /// its arguments; the current session and tenant, read from the providers at call time, go with
    /// it. Get and Delete send the arguments in the query string, Put and Post as JSON. The
    /// Anonymous calls send no session nor the extra headers, and the WithoutTenant ones no tenant
    /// either.
    /// </summary>
    public class Connector
    {
        private readonly Func<Guid> _sessionIdProvider;
        private readonly Func<Guid> _tenantIdProvider;
        private readonly Func<Dictionary<string, string>> _headersProvider;

        /// <summary>
        /// This form builds an HttpActionDispatcher, which throws when the config has no Url.
        /// </summary>
        public Connector(ServerConfig serverConfig, Func<Guid> sessionIdProvider, Func<Guid> tenantIdProvider, Func<Dictionary<string, string>> headersProvider = null)
            : this(serverConfig, new HttpActionDispatcher(serverConfig), sessionIdProvider, tenantIdProvider, headersProvider)
        {
        }

        public Connector(ServerConfig serverConfig, IActionDispatcher dispatcher, Func<Guid> sessionIdProvider, Func<Guid> tenantIdProvider, Func<Dictionary<string, string>> headersProvider = null)
        {
            ServerConfig = serverConfig;
            Dispatcher = dispatcher;
            // Missing providers give an empty session and tenant, which the dispatcher leaves out
            // of the headers, and null extra headers.
            _sessionIdProvider = sessionIdProvider ?? (() => Guid.Empty);
            _tenantIdProvider = tenantIdProvider ?? (() => Guid.Empty);
            _headersProvider = headersProvider ?? (() => null);
        }

        public ServerConfig ServerConfig { get; }

        public IActionDispatcher Dispatcher { get; }

        public string ToolName => ServerConfig.ToolName;

        #region Get

        public T Get<T>(string operation, object args = null)
        {
            // GET arguments travel in the query string, so they should be flat values or lists of
            // them.
            return Dispatcher.ExecuteSync<T>(operation, args, SessionId, TenantId, HttpMethod.GET, Headers);
        }

        public Task<T> GetAsync<T>(string operation, object args = null)
        {
            return Dispatcher.ExecuteAsync<T>(operation, args, SessionId, TenantId, HttpMethod.GET, Headers);
        }

        public T AnonymousGet<T>(string operation, object args = null)
        {
            // The empty session is not sent. The tenant still is, but the provider's extra headers
            // are not.
            return Dispatcher.ExecuteSync<T>(operation, args, Guid.Empty, TenantId, HttpMethod.GET);
        }

        public Task<T> AnonymousGetAsync<T>(string operation, object args = null)
        {
            return Dispatcher.ExecuteAsync<T>(operation, args, Guid.Empty, TenantId, HttpMethod.GET);
        }

        public T AnonymousGetWithoutTenant<T>(string operation, object args = null)
        {
            // Neither a session nor a tenant header goes out.
            return Dispatcher.ExecuteSync<T>(operation, args, Guid.Empty, Guid.Empty, HttpMethod.GET);
        }

        public Task<T> AnonymousGetWithoutTenantAsync<T>(string operation, object args = null)
        {
            return Dispatcher.ExecuteAsync<T>(operation, args, Guid.Empty, Guid.Empty, HttpMethod.GET);
        }

        #endregion

        #region Put

        public T Put<T>(string operation, object request)
        {
            return Dispatcher.ExecuteSync<T>(operation, request, SessionId, TenantId, HttpMethod.PUT, Headers);
        }

        public void Put(string operation, object request)
        {
            Send(operation, request, HttpMethod.PUT);
        }

        public Task<T> PutAsync<T>(string operation, object request)
        {
            return Dispatcher.ExecuteAsync<T>(operation, request, SessionId, TenantId, HttpMethod.PUT, Headers);
        }

        public Task PutAsync(string operation, object request)
        {
            return SendAsync(operation, request, HttpMethod.PUT);
        }

        #endregion

        #region Post

        public T Post<T>(string operation, object request)
        {
            return Dispatcher.ExecuteSync<T>(operation, request, SessionId, TenantId, HttpMethod.POST, Headers);
        }

        public void Post(string operation, object request)
        {
            Send(operation, request, HttpMethod.POST);
        }

        public Task<T> PostAsync<T>(string operation, object request)
        {
            return Dispatcher.ExecuteAsync<T>(operation, request, SessionId, TenantId, HttpMethod.POST, Headers);
        }

        public Task PostAsync(string operation, object request)
        {
            return SendAsync(operation, request, HttpMethod.POST);
        }

        #endregion

        #region Delete

        /// <summary>
        /// There is no typed Delete; any reply body is not read.
        /// </summary>
        public void Delete(string operation, object args)
        {
            Send(operation, args, HttpMethod.DELETE);
        }

        public Task DeleteAsync(string operation, object args)
        {
            return SendAsync(operation, args, HttpMethod.DELETE);
        }

        #endregion

        /// <summary>
        /// The providers are called on every request, so a session or tenant that changes applies
        /// from the next call. Each property read calls its provider again.
        /// </summary>
        private Guid SessionId => _sessionIdProvider();

        private Guid TenantId => _tenantIdProvider();

        private Dictionary<string, string> Headers => _headersProvider();

        private void Send(string operation, object request, HttpMethod method)
        {
            // A null response type means that, with HttpActionDispatcher, the reply body is
            // ignored. Error statuses still throw.
            Dispatcher.ExecuteSync(operation, request, null, SessionId, TenantId, method, Headers);
        }

        private Task SendAsync(string operation, object request, HttpMethod method)
        {
            // The caller gets no cancellation; only the dispatcher's timeout ends a hung call.
            return Dispatcher.ExecuteAsync(operation, request, null, SessionId, TenantId, method, CancellationToken.None, Headers);
        }
    }
}
