using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Security
{
    /// <summary>
    /// A service registered with the platform: where a client reaches it (machine, port, protocol,
    /// path) and the namespace it publishes.
    /// </summary>
    public class ServiceInfo
    {
        public Guid Id { get; set; }

        public string Service { get; set; }

        public string Namespace { get; set; }

        public string ServerLocation { get; set; }

        public int ConnectionPort { get; set; }

        public ConnectionProtocol Protocol { get; set; }

        public string Path { get; set; }
    }
}
