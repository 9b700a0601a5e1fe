using System;

namespace Fennorix.BusinessLayer.Models.Security
{
    /// <summary>
    /// One action on a licence: who, when, from where.
    /// </summary>
    public class LicenseLogEntryModel
    {
        public DateTime TimeStamp { get; set; }
        public string MemberName { get; set; }
        public Guid LicenseId { get; set; }
        public string IpAddress { get; set; }
        public string MacAddress { get; set; }
        public bool IsValidEntry { get; set; }
        public string ActionName { get; set; }
    }
}
