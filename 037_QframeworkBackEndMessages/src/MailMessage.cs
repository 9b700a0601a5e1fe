/*
 * Extends NotificationMessage with mail-specific settings: a MailFormat value and two free-text
 * strings, MessageClassSuffix and SendOnBehalfOf.
 */
using System;

namespace Qframework.BackEnd.Messages
{
    [Serializable]
    public class MailMessage : NotificationMessage
    {
        /// <summary>
        /// Each field keeps its default when unset: MailFormat holds the enum's zero value and both
        /// strings stay null.
        /// </summary>
        private Qframework.Common.MailFormat _mailFormat;

        public Qframework.Common.MailFormat MailFormat
        {
            get { return _mailFormat; }
            set { _mailFormat = value; }
        }

        private string _messageClassSuffix;

        public string MessageClassSuffix
        {
            get { return _messageClassSuffix; }
            set { _messageClassSuffix = value; }
        }

        private string _sendOnBehalfOf;

        public string SendOnBehalfOf
        {
            get { return _sendOnBehalfOf; }
            set { _sendOnBehalfOf = value; }
        }
    }
}
