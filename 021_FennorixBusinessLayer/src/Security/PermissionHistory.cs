using System;

namespace Fennorix.BusinessLayer.Security
{
    /// <summary>
    /// A change of a permission: a role's member, an operation on a node or in a tool, a manager,
    /// given (Create) or taken (Delete), by whom and when.
    /// </summary>
    public class PermissionHistory
    {
        public DateTime Date { get; set; }

        public string Action { get; set; }

        public string ModifiedBy { get; set; }

        public string RoleName { get; set; }

        public string MemberName { get; set; }

        public string ItemName { get; set; }

        public string Operation { get; set; }

        public bool? IsAllowed { get; set; }
    }
}
