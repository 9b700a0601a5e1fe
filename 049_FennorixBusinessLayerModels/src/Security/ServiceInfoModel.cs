using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Models.Security
{
    /// <summary>
    /// A service registered with the platform, as the system administrator's services status list shows it.
    /// </summary>
    public class ServiceInfoModel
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
