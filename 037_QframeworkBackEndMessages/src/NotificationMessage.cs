/*
 * Holds the common text of a notification as plain strings: address, subject, body, link and
 * response. MailMessage and PushNotificationMessage derive from it, and
 * NotificationRemotingMessage wraps one.
 */
using System;

namespace Qframework.BackEnd.Messages
{
    /// <summary>
    /// Because the class is marked Serializable, binary serialization stores the private fields by
    /// name, so renaming a field changes the serialized form.
    /// </summary>
    [Serializable]
    public class NotificationMessage
    {
        private string _address;

        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        private string _body;

        public string Body
        {
            get { return _body; }
            set { _body = value; }
        }

        private string _link;

        public string Link
        {
            get { return _link; }
            set { _link = value; }
        }

        private string _response;

        public string Response
        {
            get { return _response; }
            set { _response = value; }
        }

        private string _subject;

        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }
    }
}
