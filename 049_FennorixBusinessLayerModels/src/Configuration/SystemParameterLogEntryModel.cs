using System;

namespace Fennorix.BusinessLayer.Models.Configuration
{
    /// <summary>
    /// One change of a system parameter: who, when, from where, and the value it took.
    /// </summary>
    public class SystemParameterLogEntryModel
    {
        public DateTime TimeStamp { get; set; }
        public Guid MemberID { get; set; }
        public string MemberName { get; set; }
        public string ActionName { get; set; }
        public string SystemParameterName { get; set; }
        public string IpAddress { get; set; }
        public bool IsValidEntry { get; set; }
        public string MacAddress { get; set; }
        public string SystemParameterValue { get; set; }
        public bool SystemParameterUseDefaultValue { get; set; }
    }
}
