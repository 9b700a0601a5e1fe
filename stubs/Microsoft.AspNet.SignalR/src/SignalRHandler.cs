// Stand-in for the SignalR 2 transport: long polling over one HTTP handler under ~/signalr.
//   GET  signalr/poll?connectionId=ID         waits up to 25 s and answers the waiting messages (JSON array)
//   POST signalr/invoke?hub=NAME&method=NAME  runs a hub method for the signed-in user and answers its result (JSON)
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using Newtonsoft.Json;

namespace Microsoft.AspNet.SignalR
{
    /// <summary>
    /// Hub methods are invoked with no arguments here, while SignalR passes the arguments the
    /// client sent.
    /// </summary>
    public class SignalRHandler : IHttpHandler
    {
        private static readonly Dictionary<string, Type> hubs = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        public bool IsReusable => true;

        internal static void RegisterHubs()
        {
            lock (hubs)
            {
                var signalR = typeof(Hub).Assembly.GetName().Name;
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetReferencedAssemblies().Any(r => r.Name == signalR)))
                {
                    Type[] types;
                    try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    foreach (var type in types.Where(t => typeof(Hub).IsAssignableFrom(t) && !t.IsAbstract))
                    {
                        hubs[ConnectionManager.HubNameOf(type)] = type;
                    }
                }
            }
        }

        public void ProcessRequest(HttpContext context)
        {
            var operation = context.Request.Path.TrimEnd('/').Split('/').Last();
            object answer;
            if (operation == "poll")
            {
                var queue = GlobalHost.Connections.Connect(context.Request.QueryString["connectionId"] ?? context.Session?.SessionID ?? "");
                var messages = new List<HubMessage>();
                if (queue.TryTake(out var first, TimeSpan.FromSeconds(25)))
                {
                    messages.Add(first);
                    while (queue.TryTake(out var next))
                    {
                        messages.Add(next);
                    }
                }
                answer = messages;
            }
            else if (operation == "invoke" && hubs.TryGetValue(context.Request.QueryString["hub"] ?? "", out var hubType))
            {
                var method = hubType.GetMethod(context.Request.QueryString["method"] ?? "", BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (method == null)
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                var hub = (Hub)GlobalHost.DependencyResolver.GetService(hubType);
                hub.Context = new HubCallerContext(context.User, context.Request.QueryString["connectionId"]);
                answer = method.Invoke(hub, new object[0]);
            }
            else
            {
                context.Response.StatusCode = 404;
                return;
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(JsonConvert.SerializeObject(answer));
        }
    }
}
