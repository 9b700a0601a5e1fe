using Qframework.Common;

namespace Fennorix.Web.Services.Messages
{
    public class SimpleNotifierMessage
    {
        public bool Enabled { get; set; }
        public MailFormat MailFormat { get; set; }
        public string ServiceName { get; set; }

        public SimpleNotifierMessage()
        {
        }

        public SimpleNotifierMessage(bool enabled, MailFormat mailFormat, string serviceName)
        {
            Enabled = enabled;
            MailFormat = mailFormat;
            ServiceName = serviceName;
        }
    }
}
