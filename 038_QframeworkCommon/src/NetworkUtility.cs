using System;
using System.IO;
using System.Linq;

namespace Qframework.Common
{
    /// <summary>
    /// Network facts about the machines this one talks to.
    /// </summary>
    public static class NetworkUtility
    {
        private const string ArpTable = "/proc/net/arp";

        /// <summary>
        /// The hardware address the neighbour table holds for the IP address; empty when the
        /// address is not a neighbour (a remote or local caller) or the table cannot be read.
        /// </summary>
        public static string GetRemoteMacFromIP(string ipAddress)
        {
            if (string.IsNullOrEmpty(ipAddress) || !File.Exists(ArpTable))
            {
                return string.Empty;
            }

            try
            {
                // Lines: IP address, HW type, Flags, HW address, Mask, Device.
                return File.ReadAllLines(ArpTable).Skip(1)
                           .Select(line => line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                           .Where(fields => fields.Length >= 4 && fields[0] == ipAddress)
                           .Select(fields => fields[3].ToUpperInvariant().Replace(':', '-'))
                           .FirstOrDefault() ?? string.Empty;
            }
            catch (IOException)
            {
                return string.Empty;
            }
        }
    }
}
