// Stand-in for IIS, which does not run here (Mono's xsp4 is broken against Mono 6.8): a console
// program that serves one ASP.NET application folder on 127.0.0.1:PORT.
// Usage: mono WebHost.exe <application folder> <port> [virtual path, default /]
using System;
using System.IO;
using System.Threading;

namespace WebHost
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: WebHost.exe <application folder> <port> [virtual path]");
                return 2;
            }

            var server = Server.Start(Path.GetFullPath(args[0]), int.Parse(args[1]), args.Length > 2 ? args[2] : "/");
            Console.WriteLine("Serving {0} on {1}; Ctrl+C stops it.", args[0], server.Url);
            var stopped = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
            stopped.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
