/*
 * Binds a configuration string and a TimeOut value to a sender and tenant pair, using the same
 * SenderId and TenantId identifiers that NotificationRemotingMessage carries.
 */
using System;

namespace Qframework.BackEnd.Messages
{
    [Serializable]
    public class SenderConfigurationMessage
    {
        private Guid _senderId;

        public Guid SenderId
        {
            get { return _senderId; }
            set { _senderId = value; }
        }

        private Guid _tenantId;

        public Guid TenantId
        {
            get { return _tenantId; }
            set { _tenantId = value; }
        }

        private string _configuration;

        public string Configuration
        {
            get { return _configuration; }
            set { _configuration = value; }
        }

        /// <summary>
        /// A bare int with no unit or range check here; it is 0 when unset.
        /// </summary>
        private int _timeOut;

        public int TimeOut
        {
            get { return _timeOut; }
            set { _timeOut = value; }
        }
    }
}
