using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Fennorix.Web.ServicesAPI.Tests
{
    /// <summary>
    /// The Backend API, the REST API and the ASMX services served by WebHost on free ports of
    /// 127.0.0.1, once for all the tests. The services run from copies of their folders whose
    /// configuration names the Backend API's port.
    /// </summary>
    public static class Services
    {
        /// <summary>
        /// Four levels up from the test output folder, where the service folders named below are
        /// expected.
        /// </summary>
        private static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
        /// <summary>
        /// The Backend API runs from its own folder because its configuration is not rewritten.
        /// </summary>
        private static readonly Lazy<string> Backend = new Lazy<string>(() => "http://127.0.0.1:" + Serve("016_FennorixBackendAPI", "/api", false) + "/api");
        private static readonly Lazy<string> RestApi = new Lazy<string>(() => "http://127.0.0.1:" + Serve("066_FennorixWebServicesAPI", "/", true) + "/");
        private static readonly Lazy<string> Asmx = new Lazy<string>(() => "http://127.0.0.1:" + Serve("065_FennorixWebServices", "/", true) + "/");
        private static readonly Lazy<string> WebPartHost = new Lazy<string>(() => "http://127.0.0.1:" + Serve("062_FennorixSharepointWebPartsContro/host", "/", true) + "/");

        public const string TenantId = "8f1c2d3e-0000-4000-8000-000000000001";

        public static string BackendApiUrl => Backend.Value;

        public static string RestApiUrl => RestApi.Value;

        public static string AsmxUrl => Asmx.Value;

        public static string WebPartHostUrl => WebPartHost.Value;

        /// <summary>
        /// The copied services get a Web.config that points at the ports chosen in this run.
        /// Reading BackendApiUrl (and AsmxUrl when it is needed) starts those services first
        /// through their Lazy fields.
        /// </summary>
        private static int Serve(string folder, string virtualPath, bool copied)
        {
            var site = Path.Combine(Root, folder);
            var port = FreePort();
            if (copied)
            {
                var copy = Path.Combine(Path.GetTempPath(), "fennorix-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Path.Combine(copy, "bin"));
                // Files from bin and the top-level "*.as?x" pages. Names ending in "x" go to the
                // root of the copy and everything else goes back into bin.
                foreach (var file in Directory.GetFiles(Path.Combine(site, "bin")).Concat(Directory.GetFiles(site, "*.as?x")))
                {
                    File.Copy(file, Path.Combine(copy, file.EndsWith("x") ? "" : "bin", Path.GetFileName(file)));
                }

                var config = File.ReadAllText(Path.Combine(site, "Web.config")).Replace("http://127.0.0.1:8090/api", BackendApiUrl);
                // The ASMX service is started only for a configuration that mentions port 8096.
                File.WriteAllText(Path.Combine(copy, "Web.config"), config.Contains("8096") ? config.Replace("http://127.0.0.1:8096/", AsmxUrl) : config);
                site = copy;
            }

            // The port is reserved for the life of the test process. No stop is called here.
            WebHost.Server.Start(site, port, virtualPath);
            return port;
        }

        private static int FreePort()
        {
            // Port 0 makes the system pick a free port. The probe is stopped at once so that
            // WebHost can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
