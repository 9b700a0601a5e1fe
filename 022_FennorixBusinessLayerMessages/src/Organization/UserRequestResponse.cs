/*
 * Data shape for one user, sent as a session-bound request and returned as a response. It carries
 * login and contact details, memberships, security roles, substitutions, notifier services and
 * free-form extended properties. The Guid and enabled-flag fields are marked to serialize as XML
 * attributes, while strings and nested messages serialize as elements. Through the security-member
 * interface, the user is identified by UserId, which is exposed as Id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.Common;
using Fennorix.Common.Settings;
using Qframework.BackEnd.Messages;
using Qframework.Common.Collections;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    [Serializable]
    public class UserRequestResponse : BaseRequestWithSession, ISecurityMemberResponse
    {
        public List<SubstituteMessage> Substitutions { get; set; }
        [XmlAttribute()]
        public System.Guid SecurityProviderId { get; set; }
        public string LoginName { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        [XmlAttribute()]
        public System.Guid CalendarId { get; set; }

        [XmlAttribute()]
        public bool Enabled { get; set; }
        [XmlAttribute()]
        public System.Guid UserId { get; set; }
        public SecurityMemberMessage Memberships { get; set; }
        [XmlAttribute()]
        public System.Guid NodeId { get; set; }
        [XmlAttribute()]
        public System.Guid PrivateRoleId { get; set; }
        public string IMAddress { get; set; }
        public string LdapPath { get; set; }
        public XmlSerializableDictionary<string, string> ExtendedProperties { get; set; }
        public List<NotifierMessage> NotificationServices { get; set; }
        public SecurityRoleMessage SecurityRoles { get; set; }

        /// <summary>
        /// Id has no storage of its own; it reads UserId, so setting UserId also changes the
        /// identity seen through the interface.
        /// </summary>
        public Guid Id => UserId;

        /// <summary>
        /// The parameterless constructor is kept for XML serialization and leaves every Guid empty
        /// and every reference null.
        /// </summary>
        public UserRequestResponse()
        {
        }

        public UserRequestResponse(Guid userId)
        {
            UserId = userId;
        }

        /// <summary>
        /// NodeId and UserId are both Guids, so swapping the two arguments still compiles; nodeId
        /// comes first.
        /// </summary>
        public UserRequestResponse(Guid nodeId, Guid userId)
        {
            NodeId = nodeId;
            UserId = userId;
        }
    }
}
