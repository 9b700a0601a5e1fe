using Qframework.Common;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    public partial class NotifierMessage
    {
        /// <summary>
        /// The form the REST API and the ASMX services give: service, state, format and an address.
        /// </summary>
        public NotifierMessage(string serviceName, bool enabled, MailFormat selectedMailFormat, string address) : this(enabled, selectedMailFormat, serviceName)
        {
            Address = address;
        }

        public string Address { get; set; }
    }
}
