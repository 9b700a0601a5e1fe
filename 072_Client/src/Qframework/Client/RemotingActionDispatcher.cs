using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using System.Threading.Tasks;
using Qframework.BackEnd.Messages.Interfaces;
using Qframework.Common;

namespace Qframework.Client
{
	/// <summary>
	/// Calls the actions a back-end host publishes over .NET Remoting, at
	/// protocol://server:port/namespace/action.b2u. The session travels in the request.
	/// </summary>
	public class RemotingActionDispatcher : IActionDispatcher
	{
		/// <summary>
		/// Guards the check-then-register below across threads and instances. The channel table is
		/// process-wide, and registering a second channel under a name already taken fails.
		/// </summary>
		private static readonly object channelLock = new object();

		public RemotingActionDispatcher(string protocol, string serverName, int port, string actionNamespace)
		{
			Protocol = protocol;
			ServerName = serverName;
			Port = port;
			ActionNamespace = actionNamespace;
		}

		public string Protocol { get; private set; }
		public string ServerName { get; private set; }
		public int Port { get; private set; }
		public string ActionNamespace { get; private set; }

		private object Execute(string actionName, object req, Guid sessionId)
		{
			var withSession = req as IRequestWithSession;
			// The session is set only when the request can carry one and an id is given.
			// Guid.Empty leaves the request's own SessionId as it is.
			if (withSession != null && sessionId != Guid.Empty)
				withSession.SessionId = sessionId;
			lock (channelLock)
			{
				// The lookup is by channel name, and a default TcpClientChannel is named "tcp", so
				// only the first call registers it. No channel is registered here for any other
				// protocol.
				if (ChannelServices.GetChannel(Protocol) == null && Protocol == "tcp")
					ChannelServices.RegisterChannel(new TcpClientChannel(), false);
			}
			string url = string.Format("{0}://{1}:{2}/{3}/{4}.b2u", Protocol, ServerName, Port, ActionNamespace, actionName);
			// GetObject only builds a proxy. The server is first contacted by the Execute call
			// below.
			var remote = (IRemoteServiceActionUntyped)Activator.GetObject(typeof(IRemoteServiceActionUntyped), url);
			return remote.Execute(actionName, req);
		}

		/// <summary>
		/// Overloads without a session id pass Guid.Empty. responseType, tenantId, method, headers
		/// and clientCacheDuration are not used by this dispatcher.
		/// </summary>
		public object ExecuteSync(string actionName, object req, Type responseType)
		{
			return Execute(actionName, req, Guid.Empty);
		}

		public object ExecuteSync(string actionName, object req, Type responseType, HttpMethod method, Dictionary<string, string> customHeaders = null)
		{
			return Execute(actionName, req, Guid.Empty);
		}

		public object ExecuteSync(string actionName, object req, Guid tenantId, Type responseType, HttpMethod method, Dictionary<string, string> customHeaders = null)
		{
			return Execute(actionName, req, Guid.Empty);
		}

		/// <summary>
		/// The cast throws if the remote result is not a T.
		/// </summary>
		public T ExecuteSync<T>(string actionName, object req)
		{
			return (T)Execute(actionName, req, Guid.Empty);
		}

		public T ExecuteSync<T>(string actionName, object req, Guid tenantId, HttpMethod method, Dictionary<string, string> customHeaders = null)
		{
			return (T)Execute(actionName, req, Guid.Empty);
		}

		public Task<T> ExecuteAsync<T>(string actionName, object req, Guid tenantId, HttpMethod method, Dictionary<string, string> customHeaders = null)
		{
			// Runs the blocking remote call on a thread-pool thread.
			return Task.Run(() => (T)Execute(actionName, req, Guid.Empty));
		}

		public T ExecuteSync<T>(string actionName, object req, Guid sessionId)
		{
			return (T)Execute(actionName, req, sessionId);
		}

		public T ExecuteSync<T>(string actionName, object req, Guid sessionId, Guid tenantId, HttpMethod method, Dictionary<string, string> customHeaders = null)
		{
			return (T)Execute(actionName, req, sessionId);
		}

		public Task<T> ExecuteAsync<T>(string actionName, object req, Guid sessionId, Guid tenantId, HttpMethod method, Dictionary<string, string> customHeaders = null)
		{
			return Task.Run(() => (T)Execute(actionName, req, sessionId));
		}

		public T ExecuteSync<T>(string actionName, object req, Guid sessionId, int clientCacheDuration)
		{
			return (T)Execute(actionName, req, sessionId);
		}

		public T ExecuteSync<T>(string actionName, object req, Guid sessionId, Guid tenantId, int clientCacheDuration, HttpMethod method, Dictionary<string, string> customHeaders = null)
		{
			return (T)Execute(actionName, req, sessionId);
		}

		public object ExecuteSync(string actionName, object req, Type responseType, Guid sessionId)
		{
			return Execute(actionName, req, sessionId);
		}

		public object ExecuteSync(string actionName, object req, Type responseType, Guid sessionId, Guid tenantId, HttpMethod method, Dictionary<string, string> customHeaders = null)
		{
			return Execute(actionName, req, sessionId);
		}

		public object ExecuteSync(string actionName, object req, Type responseType, Guid sessionId, int clientCacheDuration)
		{
			return Execute(actionName, req, sessionId);
		}

		public object ExecuteSync(string actionName, object req, Type responseType, Guid sessionId, Guid tenantId, int clientCacheDuration, HttpMethod method, Dictionary<string, string> customHeaders = null)
		{
			return Execute(actionName, req, sessionId);
		}

		public Task<object> ExecuteAsync(string actionName, object req, Type responseType, Guid sessionId, Guid tenantId, HttpMethod method, CancellationToken cancellationToken, Dictionary<string, string> customHeaders = null)
		{
			// The token only keeps the task from starting if it is already cancelled. A call in
			// progress runs to its end.
			return Task.Run(() => Execute(actionName, req, sessionId), cancellationToken);
		}
	}
}
