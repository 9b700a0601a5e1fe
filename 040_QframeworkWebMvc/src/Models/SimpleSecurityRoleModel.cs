/*
 * Carries a security role's id, name, description and member type as settable properties over
 * private fields, shaped for Json.NET serialization.
 */
using System;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using Qframework.Common;

namespace Qframework.Web.Mvc.Models
{
    public class SimpleSecurityRoleModel
    {
        #region [ Declarations ]
        Guid id;
        string name;
        string description;
        SecurityRoleType memberType;
        #endregion

        #region [ Properties ]
        public Guid Id { get { return id; } set { id = value; } }
        public string Name { get { return name; } set { name = value; } }
        public string Description { get { return description; } set { description = value; } }
        /// <summary>
        /// StringEnumConverter makes Json.NET write the member type as its enum name, not its
        /// number, and parse that name back.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public SecurityRoleType MemberType { get { return memberType; } set { memberType = value; } }
        #endregion
    }
}
