using System;

namespace Fennorix.BusinessLayer.Configuration
{
    /// <summary>
    /// An action on a licence: which, by whom, from where and when.
    /// </summary>
    public class LicenseLogEntry
    {
        public string ActionName { get; set; }

        public Guid LicenseId { get; set; }

        public Guid MemberId { get; set; }

        public string MemberName { get; set; }

        public DateTime TimeStamp { get; set; }

        public string IpAddress { get; set; }

        public string MacAddress { get; set; }
    }
}
