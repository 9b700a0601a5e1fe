using System;
using System.Xml.Serialization;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// A notification service of a user: whether it is on and the mail format it sends.
    /// </summary>
    [Serializable]
    public partial class NotifierMessage
    {
        public NotifierMessage()
        {
        }

        public NotifierMessage(bool enabled, MailFormat selectedMailFormat, string serviceName)
        {
            Enabled = enabled;
            SelectedMailFormat = selectedMailFormat;
            ServiceName = serviceName;
        }

        [XmlAttribute]
        public string ServiceName { get; set; }

        [XmlAttribute]
        public bool Enabled { get; set; }

        [XmlAttribute]
        public MailFormat SelectedMailFormat { get; set; }
    }
}
