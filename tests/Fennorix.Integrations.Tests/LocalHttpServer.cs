using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Fennorix.Integrations.Tests
{
    /// <summary>
    /// An HTTP server on 127.0.0.1 and a free port for one test: records each request it gets
    /// and answers it with the status and body that the test's handler gives.
    /// </summary>
    public sealed class LocalHttpServer : IDisposable
    {
        public sealed class Received
        {
            public string Method;
            public string Path;
            public string Query;
            public WebHeaderCollection Headers;
            public string ContentType;
            public string Body;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly Func<Received, Tuple<int, string>> handler;
        private readonly Thread loop;

        public ConcurrentQueue<Received> Requests { get; } = new ConcurrentQueue<Received>();

        public string Url { get; }

        public LocalHttpServer(Func<Received, Tuple<int, string>> handler)
        {
            this.handler = handler;
            // HttpListener needs a concrete port in its prefix. A TcpListener on port 0 gets a
            // free one from the system and then releases it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            // HttpListener prefixes must end with "/", so Url always does.
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            // A background thread, so it cannot keep the test process alive.
            loop = new Thread(Serve) { IsBackground = true };
            loop.Start();
        }

        public static Tuple<int, string> Reply(int status, string body) => Tuple.Create(status, body);

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    // GetContext throws once Dispose stops the listener, which ends the loop.
                    return;
                }

                var request = new Received
                {
                    Method = context.Request.HttpMethod,
                    Path = "/" + context.Request.Url.AbsolutePath.TrimStart('/'),
                    Query = context.Request.Url.Query,
                    Headers = (WebHeaderCollection)context.Request.Headers,
                    ContentType = context.Request.ContentType,
                    Body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd()
                };
                // Recorded before the handler runs, so a request is kept even if the handler
                // throws.
                Requests.Enqueue(request);

                Tuple<int, string> answer;
                try
                {
                    answer = handler(request);
                }
                catch (Exception ex)
                {
                    // A handler failure becomes status 599 with its message, so the client still
                    // gets a reply.
                    answer = Reply(599, ex.Message);
                }

                byte[] bytes = Encoding.UTF8.GetBytes(answer.Item2 ?? string.Empty);
                context.Response.StatusCode = answer.Item1;
                // The content type is always JSON, whatever the body holds.
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            // Stopping unblocks GetContext. Join waits at most 2 seconds for the loop to end.
            listener.Stop();
            listener.Close();
            loop.Join(2000);
        }
    }
}
