using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Qframework.Common;

namespace Qframework.Web.Mvc.Models
{
    /// <summary>
    /// A security role with the operations it is allowed and denied on items, as the permission
    /// editors show and post them.
    /// </summary>
    public class SecurityRoleModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public SecurityRoleType MemberType { get; set; }

        public List<SecurityOperationModel> SecurityOperationsAllowed { get; set; } = new List<SecurityOperationModel>();
        public List<SecurityOperationModel> SecurityOperationsDenied { get; set; } = new List<SecurityOperationModel>();
    }

    /// <summary>
    /// One operation of a role on an item (a package, a tool); AccessLevel says whether it is
    /// allowed or denied.
    /// </summary>
    public class SecurityOperationModel
    {
        public string ItemId { get; set; }
        public string Operation { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public AccessLevel AccessLevel { get; set; }

        public bool ApplyInheritance { get; set; }

        public override bool Equals(object obj)
        {
            return obj is SecurityOperationModel other && other.ItemId == ItemId && other.Operation == Operation
                   && other.AccessLevel == AccessLevel && other.ApplyInheritance == ApplyInheritance;
        }

        public override int GetHashCode()
        {
            return ((ItemId ?? string.Empty) + "|" + Operation).GetHashCode() ^ AccessLevel.GetHashCode();
        }
    }
}
