using Qframework.BackEnd.Messages;
using Qframework.Common;
using Qframework.Common.Collections;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// Request for listing security members. Every filter is optional: a null nullable, null list
    /// or empty dictionary is left unset by this message; the extended properties start empty.
    /// </summary>
    [Serializable]
    public class SecurityMembersListRequest : BaseRequestWithSession
    {
        /// <summary>
        /// Serialized as an XML attribute rather than an element, so the wire name and shape change
        /// if the attribute is removed.
        /// </summary>
        [XmlAttribute]
        public bool IncludeDisabled
        {
            get { return this.includeDisabled; }
            set { this.includeDisabled = value; }
        }
        [XmlAttribute]
        public bool IsMemberTypeExclusive
        {
            get { return this.isMemberTypeExclusive; }
            set { this.isMemberTypeExclusive = value; }
        }
        /// <summary>
        /// Null leaves the name unset. FilterOperator is a separate nullable, so it can be null
        /// even when a name is given.
        /// </summary>
        public string FilterName
        {
            get { return this.filterName; }
            set { this.filterName = value; }
        }
        public ListFilterOperator? FilterOperator
        {
            get { return this.filterOperator; }
            set { this.filterOperator = value; }
        }
        public SecurityMemberType? MemberType
        {
            get { return this.memberType; }
            set { this.memberType = value; }
        }
        /// <summary>
        /// Null leaves the member list unset. An empty list is a distinct value from null and is
        /// still sent.
        /// </summary>
        public List<Guid> MembersToRetrieve
        {
            get { return this.membersToRetrieve; }
            set { this.membersToRetrieve = value; }
        }
        /// <summary>
        /// Propiedades adicionales, anexadas de forma dinámica.
        /// El primer elemento define el código de la propiedad.
        /// El segundo elemento define el valor de la propiedad.
        /// </summary>
        public XmlSerializableDictionary<string, string> ExtendedProperties
        {
            get { return this.extendedProperties; }
            set { this.extendedProperties = value; }
        }

        #region Private fields

        private bool includeDisabled;
        private bool isMemberTypeExclusive;
        private string filterName;
        private ListFilterOperator? filterOperator;
        private SecurityMemberType? memberType;
        private List<Guid> membersToRetrieve;
        private XmlSerializableDictionary<string, string> extendedProperties = new XmlSerializableDictionary<string, string>();

        #endregion
    }
}
