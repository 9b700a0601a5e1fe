using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    /// <summary>
    /// The Backend API and the process-designer site, served by WebHost on free ports of 127.0.0.1
    /// once for all the tests; the site's Web.config is pointed at this Backend API.
    /// </summary>
    public static class Sites
    {
        private static readonly Lazy<string> Root = new Lazy<string>(Start);

        public static string SiteUrl => Root.Value;

        /// <summary>
        /// The Backend API beside the site, once the site is started.
        /// </summary>
        public static string ApiUrl { get; private set; }

        /// <summary>
        /// A client with its own cookies that does not follow redirects.
        /// </summary>
        public static HttpClient Browser()
        {
            return new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(SiteUrl) };
        }

        private static string Start()
        {
            var apiPort = FreePort();
            var sitePort = FreePort();
            var root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
            WebHost.Server.Start(Path.Combine(root, "016_FennorixBackendAPI"), apiPort, "/api");
            ApiUrl = "http://127.0.0.1:" + apiPort + "/api";

            // A copy of the application folder whose Web.config names this Backend API.
            var site = Path.Combine(Path.GetTempPath(), "fennorix-bpm-site-" + sitePort);
            Copy(Path.Combine(root, "020_FennorixBPMMvcSite"), site);
            var config = Path.Combine(site, "Web.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("http://127.0.0.1:8090/api", "http://127.0.0.1:" + apiPort + "/api"));
            WebHost.Server.Start(site, sitePort, "/");
            return "http://127.0.0.1:" + sitePort + "/";
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in new[] { "Global.asax", "Web.config" })
            {
                File.Copy(Path.Combine(from, file), Path.Combine(to, file), true);
            }
            foreach (var folder in new[] { "bin", "Views" })
            {
                foreach (var file in Directory.GetFiles(Path.Combine(from, folder), "*", SearchOption.AllDirectories))
                {
                    var target = Path.Combine(to, folder, file.Substring(Path.Combine(from, folder).Length + 1));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(file, target, true);
                }
            }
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
