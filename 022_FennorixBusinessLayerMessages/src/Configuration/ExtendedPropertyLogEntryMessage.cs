/*
 * Serializable log entry for an extended property: the action name, the acting member's ID, name
 * and type, a timestamp, IP and MAC addresses, and the property's key, text, data type, list
 * values and validity flag.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.Common;


namespace Fennorix.BusinessLayer.Messages.Configuration
{
   
    [Serializable()]
    public class ExtendedPropertyLogEntryMessage
    {
        public string ActionName { get; set; }
        public Guid MemberID { get; set; }
        public string MemberName { get; set; }
        public DateTime TimeStamp { get; set; }
        public string IpAddress { get; set; }
        public string MacAddress { get; set; }
        public string Key { get; set; }
        public string Text { get; set; }
        public ExtendedPropertyDataType DataType { get; set; }
        public SecurityMemberType SecurityMemberType { get; set; }
        /// <summary>
        /// ListValues has no initialiser, so it is null unless set.
        /// </summary>
        public List<ListItemMessage> ListValues { get; set; }
        public bool IsValidEntry { get; set; }
    }
}
