using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Xml.Linq;

namespace Fennorix.AdminSites.Tests
{
    /// <summary>
    /// The Backend API and the two admin sites served by WebHost on free ports of 127.0.0.1, once
    /// for all the tests. Each site runs from a copy of its folder whose serverConfiguration points
    /// at the Backend API's port.
    /// </summary>
    public static class Sites
    {
        /// <summary>
        /// Each server starts on first read, once per run. A site's start reads Api.Value, so the
        /// Backend API is always started first.
        /// </summary>
        private static readonly Lazy<string> Api = new Lazy<string>(() => Start(Folder("016_FennorixBackendAPI"), "/api"));
        private static readonly Lazy<string> Organization = new Lazy<string>(() => StartSite("058_FennorixGARVAVIKMvcSite"));
        private static readonly Lazy<string> SystemAdmin = new Lazy<string>(() => StartSite("059_FennorixSAMMvcSite"));

        public static string OrganizationUrl => Organization.Value;

        public static string SystemAdminUrl => SystemAdmin.Value;

        /// <summary>
        /// A client that keeps the site's cookies and shows redirects as they come.
        /// </summary>
        public static HttpClient Browser()
        {
            // Redirects are not followed, so tests can assert the 302 a logon answers with.
            return new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false });
        }

        private static string StartSite(string name)
        {
            // Each site runs from a fresh copy, so the Web.config edit never touches the built
            // folder.
            var copy = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"));
            Copy(Folder(name), copy);
            var config = XDocument.Load(Path.Combine(copy, "Web.config"));
            // The url is written without a trailing slash. Web.config must have
            // serverConfiguration under its root, or this throws.
            config.Root.Element("serverConfiguration").SetAttributeValue("url", Api.Value.TrimEnd('/'));
            config.Save(Path.Combine(copy, "Web.config"));
            return Start(copy, "/");
        }

        private static string Start(string folder, string virtualPath)
        {
            // Port 0 lets the system choose a free port. The probe is stopped so that WebHost can
            // bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return WebHost.Server.Start(folder, port, virtualPath).Url;
        }

        private static string Folder(string name)
        {
            // Four levels up from the test output folder is where the project folders sit.
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../..", name));
        }

        private static void Copy(string from, string to)
        {
            foreach (var directory in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
            {
                // Build intermediates under obj are not recreated in the copy.
                if (!directory.Contains(Path.DirectorySeparatorChar + "obj"))
                {
                    Directory.CreateDirectory(directory.Replace(from, to));
                }
            }

            // The root is created separately, since GetDirectories lists only folders below it.
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                // Files under obj or src are left out of the copy.
                if (!file.Contains(Path.DirectorySeparatorChar + "obj" + Path.DirectorySeparatorChar) && !file.Contains(Path.DirectorySeparatorChar + "src" + Path.DirectorySeparatorChar))
                {
                    File.Copy(file, file.Replace(from, to));
                }
            }
        }
    }
}
