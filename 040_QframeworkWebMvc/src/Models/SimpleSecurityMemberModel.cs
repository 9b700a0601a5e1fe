using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Qframework.Common;

namespace Qframework.Web.Mvc.Models
{
    /// <summary>
    /// A security member (user, group, role...) as member pickers list it.
    /// </summary>
    public partial class SimpleSecurityMemberModel
    {
        /// <summary>
        /// Json.NET and MVC model binding can create the model through this constructor.
        /// </summary>
        public SimpleSecurityMemberModel()
        {
        }

        public SimpleSecurityMemberModel(Guid id, string name, string description, SecurityMemberType securityMemberType)
        {
            Id = id;
            Name = name;
            Description = description;
            SecurityMemberType = securityMemberType;
        }

        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Email { get; set; }

        /// <summary>
        /// Written by name even under settings that have no StringEnumConverter.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public SecurityMemberType SecurityMemberType { get; set; }

        /// <summary>
        /// Members are equal when Id and member type match. Name, description and email are
        /// ignored, so a renamed member still equals its old copy.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is SimpleSecurityMemberModel other && other.Id == Id && other.SecurityMemberType == SecurityMemberType;
        }

        public override int GetHashCode()
        {
            // Built from the same two fields as Equals, so equal members hash alike.
            return Id.GetHashCode() ^ SecurityMemberType.GetHashCode();
        }
    }
}
