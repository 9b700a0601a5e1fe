using System;
using System.Xml.Serialization;
using Qframework.Common;

namespace Qframework.BusinessLayer.Messages.Security
{
    /// <summary>
    /// A security role in short form.
    /// </summary>
    [Serializable]
    public class SimpleSecurityRoleMessage
    {
        /// <summary>
        /// The parameterless constructor is the one serializers use.
        /// </summary>
        public SimpleSecurityRoleMessage()
        {
        }

        /// <summary>
        /// The id-only form carries just a reference to the role.
        /// </summary>
        public SimpleSecurityRoleMessage(Guid id)
        {
            Id = id;
        }

        public SimpleSecurityRoleMessage(Guid id, string name, string description, SecurityRoleType roleType) : this(id)
        {
            Name = name;
            Description = description;
            RoleType = roleType;
        }

        /// <summary>
        /// Id and RoleType go out as XML attributes, Name and Description as elements.
        /// </summary>
        [XmlAttribute]
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        [XmlAttribute]
        public SecurityRoleType RoleType { get; set; }
    }
}
