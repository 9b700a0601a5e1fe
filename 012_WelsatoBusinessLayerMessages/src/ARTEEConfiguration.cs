/*
 * A serializable settings holder that groups identifying strings for an organization, issuer,
 * subscriber and user together with a list of local inbox names. It has no logic of its own: each
 * property reads and writes its own private field. Every field starts as null, including the list,
 * so code that reads these values must handle missing entries until a caller assigns them.
 */
using System;
using System.Collections.Generic;

namespace Welsato.BusinessLayer.Messages
{
    [Serializable]
    public class ARTEEConfiguration
    {
        #region Fields

        private String _OrganizationDomain;
        private String _OrganizationRole;
        private String _IssuerAddress;
        private String _SubscriberTopicName;
        private String _SubscriberName;
        private String _User;
        /// <summary>
        /// Has no initializer, so LocalInboxes returns null until a list is assigned.
        /// </summary>
        private List<String> _LocalInboxes;

        #endregion Fields

        #region Properties

        public String OrganizationDomain
        {
            get { return _OrganizationDomain; }
            set { _OrganizationDomain = value; }
        }
        public String OrganizationRole
        {
            get { return _OrganizationRole; }
            set { _OrganizationRole = value; }
        }
        public String IssuerAddress
        {
            get { return _IssuerAddress; }
            set { _IssuerAddress = value; }
        }
        public String SubscriberTopicName
        {
            get { return _SubscriberTopicName; }
            set { _SubscriberTopicName = value; }
        }
        public String SubscriberName
        {
            get { return _SubscriberName; }
            set { _SubscriberName = value; }
        }
        public String User
        {
            get { return _User; }
            set { _User = value; }
        }
        /// <summary>
        /// The setter replaces the stored list reference as a whole; the getter returns that same
        /// list, so changes made through it show up in this object.
        /// </summary>
        public List<String> LocalInboxes
        {
            get { return _LocalInboxes; }
            set { _LocalInboxes = value; }
        }

        #endregion Properties
    }
}
