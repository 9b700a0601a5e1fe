using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Qframework.Web.Tests
{
    /// <summary>
    /// A back-end API on 127.0.0.1 for the tests: it records each request and answers the
    /// operation (the last segment of the path) with the JSON registered for it, else 404.
    /// </summary>
    public sealed class TestBackEnd : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;

        public TestBackEnd()
        {
            // Port 0 makes the OS pick a free port. The probe is stopped so HttpListener can take
            // that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            listener.Start();
            // A background thread, so a test that never disposes this does not keep the process
            // alive.
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public int Port { get; }

        public string ApiUrl => $"http://127.0.0.1:{Port}/api";

        public ConcurrentDictionary<string, Tuple<int, string>> Replies { get; } = new ConcurrentDictionary<string, Tuple<int, string>>();

        public ConcurrentQueue<Recorded> Requests { get; } = new ConcurrentQueue<Recorded>();

        public void Reply(string operation, string json, int status = 200)
        {
            // Registering the same operation again replaces its earlier reply.
            Replies[operation] = Tuple.Create(status, json);
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // Requests are served one at a time on this thread.
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    // Dispose stops the listener, which makes GetContext throw. That is how the
                    // loop ends.
                    return;
                }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }

                // Header lookups by tests ignore case, as HTTP header names do.
                var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string name in context.Request.Headers)
                {
                    headers[name] = context.Request.Headers[name];
                }

                // The request is recorded before its reply is chosen, so requests with no
                // registered reply are recorded too.
                Requests.Enqueue(new Recorded(context.Request.HttpMethod, context.Request.Url.AbsolutePath, context.Request.Url.Query, headers, body));
                var segments = context.Request.Url.AbsolutePath.Split('/');
                // The path "/api/GetActiveTenants" gives "GetActiveTenants". The query is not part
                // of it, and a trailing slash gives an empty name, hence 404.
                var reply = Replies.TryGetValue(segments[segments.Length - 1], out var found) ? found : Tuple.Create(404, "{\"Message\":\"No such operation\"}");
                var bytes = Encoding.UTF8.GetBytes(reply.Item2);
                context.Response.StatusCode = reply.Item1;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                // Closing the response sends it to the caller.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }

        public sealed class Recorded
        {
            public Recorded(string method, string path, string query, Dictionary<string, string> headers, string body)
            {
                Method = method;
                Path = path;
                Query = query;
                Headers = headers;
                Body = body;
            }

            public string Method { get; }
            public string Path { get; }
            public string Query { get; }
            public Dictionary<string, string> Headers { get; }
            public string Body { get; }
        }
    }
}
