using System;

namespace Fennorix.BusinessLayer.Configuration
{
    /// <summary>
    /// A change of a system parameter: the value it was given, by whom, from where and when.
    /// </summary>
    public class SystemParameterLogEntry
    {
        public string ActionName { get; set; }

        public Guid MemberId { get; set; }

        public string MemberName { get; set; }

        public DateTime TimeStamp { get; set; }

        public string IpAddress { get; set; }

        public string MacAddress { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }
    }
}
