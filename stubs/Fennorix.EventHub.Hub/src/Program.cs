// Stand-in for the event hub service, which is absent: it receives the events that
// Fennorix.EventHub.EventHubConnection posts (POST <url>/<EventName>, JSON body) and prints each one.
using System;
using System.IO;
using System.Net;

namespace Fennorix.EventHub.Hub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:7780/";
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Event hub listening on " + prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                using (var reader = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding))
                {
                    Console.WriteLine("{0:u} {1} {2}", DateTime.UtcNow, context.Request.Url.AbsolutePath.Trim('/'), reader.ReadToEnd());
                }
                context.Response.StatusCode = (int)HttpStatusCode.NoContent;
                context.Response.Close();
            }
        }
    }
}
