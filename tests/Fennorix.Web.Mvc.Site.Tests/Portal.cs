using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;

namespace Fennorix.Web.Mvc.Site.Tests
{
    /// <summary>
    /// The Backend API and the portal served by WebHost on free ports of 127.0.0.1, once for all
    /// the tests. The portal runs from a copy of its folder whose serverConfiguration names the
    /// Backend API's port.
    /// </summary>
    public static class Portal
    {
        private static readonly Lazy<string> Root = new Lazy<string>(Start);

        public static string Url => Root.Value;

        /// <summary>
        /// A browser of its own: it keeps its cookies and sees redirects as they are answered.
        /// </summary>
        public static HttpClient NewBrowser()
        {
            var handler = new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false };
            return new HttpClient(handler) { BaseAddress = new Uri(Url), Timeout = TimeSpan.FromMinutes(3) };
        }

        /// <summary>
        /// Logs the administrator on through the login page.
        /// </summary>
        public static void LogOn(HttpClient browser)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } });
            if (browser.PostAsync("Home/Login", form).Result.StatusCode != HttpStatusCode.Redirect)
                throw new InvalidOperationException("The administrator was not logged on.");
        }

        private static string Start()
        {
            var root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
            var apiPort = FreePort();
            WebHost.Server.Start(Path.Combine(root, "016_FennorixBackendAPI"), apiPort, "/api");

            var site = Path.Combine(root, "036_FennorixWebMvcSite");
            var copy = Path.Combine(Path.GetTempPath(), "fennorix-portal-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(site, "bin"), Path.Combine(copy, "bin"));
            Copy(Path.Combine(site, "Views"), Path.Combine(copy, "Views"));
            File.Copy(Path.Combine(site, "Global.asax"), Path.Combine(copy, "Global.asax"));
            File.WriteAllText(Path.Combine(copy, "Web.config"), File.ReadAllText(Path.Combine(site, "Web.config"))
                .Replace("http://127.0.0.1:8090/api", "http://127.0.0.1:" + apiPort + "/api"));

            var port = FreePort();
            WebHost.Server.Start(copy, port, "/");
            return "http://127.0.0.1:" + port + "/";
        }

        private static void Copy(string from, string to)
        {
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(to, file.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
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
