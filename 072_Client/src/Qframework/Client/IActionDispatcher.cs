/*
 * Declares the contract for sending a named action with a request object to the server given by
 * ServerName and Port, and getting the response back either as T or as an object of a Type chosen
 * at run time. Overloads add, in layers, a session id, a tenant id, a client cache duration, the
 * HTTP method and optional custom headers. Only three overloads return a Task, and only the
 * object-returning one takes a cancellation token.
 */
using Qframework.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Qframework.Client
{
    public interface IActionDispatcher
    {
        /// <summary>
        /// Server Name where this dispatcher is sending the requests
        /// </summary>
        string ServerName { get; }

        /// <summary>
        /// Server port
        /// </summary>
        int Port { get; }

        /// <summary>
        /// Untyped overloads take the expected response Type at run time and return object, so
        /// callers must cast the result.
        /// </summary>
        object ExecuteSync(string actionName, object req, Type responseType);

        object ExecuteSync(string actionName, object req, Type responseType, Common.HttpMethod method, Dictionary<string, string> customHeaders = null);
        
        object ExecuteSync(string actionName, object req, Guid tenantId, Type responseType, HttpMethod method, Dictionary<string, string> customHeaders = null);
        
        /// <summary>
        /// Generic overloads fix the response type through T instead of a Type argument.
        /// </summary>
        T ExecuteSync<T>(string actionName, object req);
        
        T ExecuteSync<T>(string actionName, object req, Guid tenantId, HttpMethod method, Dictionary<string, string> customHeaders = null);
        Task<T> ExecuteAsync<T>(string actionName, object req, Guid tenantId, HttpMethod method, Dictionary<string, string> customHeaders = null);

        /// <summary>
        /// A call with a single Guid binds here, so that Guid is the session id, not the tenant id.
        /// </summary>
        T ExecuteSync<T>(string actionName, object req, Guid sessionId);
        
        /// <summary>
        /// sessionId comes before tenantId, and both are Guid, so swapping them still compiles.
        /// </summary>
        T ExecuteSync<T>(string actionName, object req, Guid sessionId, Guid tenantId, HttpMethod method, Dictionary<string, string> customHeaders = null);
        Task<T> ExecuteAsync<T>(string actionName, object req, Guid sessionId, Guid tenantId, HttpMethod method, Dictionary<string, string> customHeaders = null);

        T ExecuteSync<T>(string actionName, object req, Guid sessionId, int clientCacheDuration);
        
        T ExecuteSync<T>(string actionName, object req, Guid sessionId, Guid tenantId, int clientCacheDuration, HttpMethod method, Dictionary<string, string> customHeaders = null);

        object ExecuteSync(string actionName, object req, Type responseType, Guid sessionId);
        object ExecuteSync(string actionName, object req, Type responseType, Guid sessionId, Guid tenantId, HttpMethod method, Dictionary<string, string> customHeaders = null);

        object ExecuteSync(string actionName, object req, Type responseType, Guid sessionId, int clientCacheDuration);
        object ExecuteSync(string actionName, object req, Type responseType, Guid sessionId, Guid tenantId, int clientCacheDuration, HttpMethod method, Dictionary<string, string> customHeaders = null);

        /// <summary>
        /// This is the only overload that takes a CancellationToken, and it sits before
        /// customHeaders because optional parameters must come last.
        /// </summary>
        Task<object> ExecuteAsync(string actionName, object req, Type responseType, Guid sessionId, Guid tenantId, HttpMethod method, System.Threading.CancellationToken cancellationToken, Dictionary<string, string> customHeaders = null);
    }
}
