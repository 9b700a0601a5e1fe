using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Fennorix.Web.ServicesAPI.Tests
{
    /// <summary>
    /// The Backend API and the REST API served by WebHost on free ports of 127.0.0.1, once for all
    /// the tests. The REST API runs from a copy of its folder whose serverConfiguration names the
    /// Backend API's port.
    /// </summary>
    public static class Services
    {
        private static readonly Lazy<string> Root = new Lazy<string>(Start);

        public const string TenantId = "8f1c2d3e-0000-4000-8000-000000000001";

        public static string RestApiUrl => Root.Value;

        private static string Start()
        {
            var root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
            var apiPort = FreePort();
            WebHost.Server.Start(Path.Combine(root, "016_FennorixBackendAPI"), apiPort, "/api");

            var site = Path.Combine(root, "066_FennorixWebServicesAPI");
            var copy = Path.Combine(Path.GetTempPath(), "fennorix-rest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(copy, "bin"));
            foreach (var file in Directory.GetFiles(Path.Combine(site, "bin")))
            {
                File.Copy(file, Path.Combine(copy, "bin", Path.GetFileName(file)));
            }

            File.WriteAllText(Path.Combine(copy, "Web.config"), File.ReadAllText(Path.Combine(site, "Web.config"))
                .Replace("http://127.0.0.1:8090/api", "http://127.0.0.1:" + apiPort + "/api"));
            var port = FreePort();
            WebHost.Server.Start(copy, port, "/");
            return "http://127.0.0.1:" + port + "/";
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
