using System;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Configuration
{
    /// <summary>
    /// A change of an extended property's definition: what was done, by whom, from where and when.
    /// </summary>
    public class ExtendedPropertyLogEntry
    {
        public string ActionName { get; set; }

        public Guid MemberId { get; set; }

        public string MemberName { get; set; }

        public DateTime TimeStamp { get; set; }

        public string IpAddress { get; set; }

        public string MacAddress { get; set; }

        public string Key { get; set; }

        public string Text { get; set; }

        public ExtendedPropertyDataType DataType { get; set; }

        public SecurityMemberType SecurityMemberType { get; set; }
    }
}
