using System;

namespace Fennorix.BusinessLayer.Packages
{
    /// <summary>
    /// What was done to a package, by whom and when.
    /// </summary>
    public class PackageLogEntry
    {
        public long Id { get; set; }

        public Guid PackageId { get; set; }

        public string Source { get; set; }

        public string ActionName { get; set; }

        public Guid UserId { get; set; }

        public string UserName { get; set; }

        public string IpAddress { get; set; }

        public string MacAddress { get; set; }

        public string Comment { get; set; }

        public DateTime Time { get; set; }
    }
}
