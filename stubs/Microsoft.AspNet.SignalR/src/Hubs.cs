// Stand-in for Microsoft.AspNet.SignalR 2 (not served here): hubs, their contexts and the
// connection manager, over one long-polling HTTP handler (SignalRHandler). Only the members the
// sites call.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Dynamic;
using System.Security.Principal;

namespace Microsoft.AspNet.SignalR.Hubs
{
    /// <summary>
    /// The name a hub is reached by from the pages.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class HubNameAttribute : Attribute
    {
        public HubNameAttribute(string hubName)
        {
            HubName = hubName;
        }

        public string HubName { get; }
    }

    /// <summary>
    /// The clients of a hub a server calls methods on.
    /// </summary>
    public interface IHubConnectionContext<T>
    {
        T All { get; }
    }
}

namespace Microsoft.AspNet.SignalR
{
    using Microsoft.AspNet.SignalR.Hubs;

    /// <summary>
    /// A hub: its public methods are what the pages invoke.
    /// </summary>
    public abstract class Hub
    {
        public HubCallerContext Context { get; set; }
    }

    /// <summary>
    /// Who invoked a hub method.
    /// </summary>
    public class HubCallerContext
    {
        public HubCallerContext(IPrincipal user, string connectionId)
        {
            User = user;
            ConnectionId = connectionId;
        }

        public IPrincipal User { get; }

        public string ConnectionId { get; }
    }

    /// <summary>
    /// A hub's clients as a server reaches them.
    /// </summary>
    public interface IHubContext
    {
        IHubConnectionContext<dynamic> Clients { get; }
    }

    public interface IConnectionManager
    {
        IHubContext GetHubContext<T>() where T : Hub;
    }

    /// <summary>
    /// The application's hubs: the creators of hubs whose constructors take arguments, and the
    /// messages waiting for each connected page.
    /// </summary>
    public static class GlobalHost
    {
        private static readonly ConnectionManager connectionManager = new ConnectionManager();

        public static IConnectionManager ConnectionManager => connectionManager;

        public static DefaultDependencyResolver DependencyResolver { get; } = new DefaultDependencyResolver();

        internal static ConnectionManager Connections => connectionManager;
    }

    public class DefaultDependencyResolver
    {
        private readonly ConcurrentDictionary<Type, Func<object>> creators = new ConcurrentDictionary<Type, Func<object>>();

        public void Register(Type serviceType, Func<object> activator)
        {
            creators[serviceType] = activator;
        }

        public object GetService(Type serviceType)
        {
            return creators.TryGetValue(serviceType, out var create) ? create() : Activator.CreateInstance(serviceType);
        }
    }

    /// <summary>
    /// One message for a page: the hub, the client method and its arguments.
    /// </summary>
    public class HubMessage
    {
        public string Hub { get; set; }
        public string Method { get; set; }
        public object[] Args { get; set; }
    }

    internal class ConnectionManager : IConnectionManager
    {
        private readonly ConcurrentDictionary<string, BlockingCollection<HubMessage>> connections = new ConcurrentDictionary<string, BlockingCollection<HubMessage>>();

        public IHubContext GetHubContext<T>() where T : Hub
        {
            return new HubContext(this, HubNameOf(typeof(T)));
        }

        internal static string HubNameOf(Type hubType)
        {
            var attribute = (HubNameAttribute)Attribute.GetCustomAttribute(hubType, typeof(HubNameAttribute));
            return attribute?.HubName ?? hubType.Name;
        }

        internal BlockingCollection<HubMessage> Connect(string connectionId)
        {
            return connections.GetOrAdd(connectionId, _ => new BlockingCollection<HubMessage>());
        }

        internal void Send(HubMessage message)
        {
            foreach (var queue in connections.Values)
            {
                queue.Add(message);
            }
        }

        private class HubContext : IHubContext
        {
            public HubContext(ConnectionManager manager, string hubName)
            {
                Clients = (IHubConnectionContext<dynamic>)new HubConnectionContext(manager, hubName);
            }

            public IHubConnectionContext<dynamic> Clients { get; }
        }

        private class HubConnectionContext : IHubConnectionContext<object>
        {
            public HubConnectionContext(ConnectionManager manager, string hubName)
            {
                All = new ClientProxy(manager, hubName);
            }

            public object All { get; }
        }

        /// <summary>
        /// A call on it (`All.SomethingChanged(args)`) becomes a message to every connected page.
        /// </summary>
        private class ClientProxy : DynamicObject
        {
            private readonly ConnectionManager manager;
            private readonly string hubName;

            public ClientProxy(ConnectionManager manager, string hubName)
            {
                this.manager = manager;
                this.hubName = hubName;
            }

            public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
            {
                manager.Send(new HubMessage { Hub = hubName, Method = binder.Name, Args = args });
                result = null;
                return true;
            }
        }
    }
}
