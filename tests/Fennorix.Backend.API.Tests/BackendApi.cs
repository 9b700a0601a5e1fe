/*
 * Starts the Backend API folder under WebHost at /api the first time Url is read, and builds
 * client ServerConfig values pointing at that address. Lazy runs Start only once, even when
 * several tests ask for the URL at the same time.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Qframework.Client;

namespace Fennorix.Backend.API.Tests
{
    /// <summary>
    /// The Backend API application folder served by WebHost on a free port of 127.0.0.1, once for
    /// all the tests.
    /// </summary>
    public static class BackendApi
    {
        private static readonly Lazy<string> Root = new Lazy<string>(Start);

        public static string Url => Root.Value;

        public static ServerConfig Config(string toolName, string controller)
        {
            return new ServerConfig(Url, toolName, controller);
        }

        private static string Start()
        {
            // Port 0 lets the OS choose an unused loopback port; it is read back from the
            // listener, which is stopped so WebHost can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../016_FennorixBackendAPI"));
            WebHost.Server.Start(folder, port, "/api");
            return "http://127.0.0.1:" + port + "/api";
        }
    }
}
