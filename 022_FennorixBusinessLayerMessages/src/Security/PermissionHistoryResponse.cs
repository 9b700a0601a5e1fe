using System;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// One change of a permission: what was given or taken (a role's member, a node's, package's or tool's operation, a group's member, a substitution, a manager), by whom and when.
    /// </summary>
    [Serializable]
    public class PermissionHistoryResponse
    {
        public DateTime Date { get; set; }

        public string Action { get; set; }

        public string ModifiedBy { get; set; }

        public string RoleName { get; set; }

        public string MemberName { get; set; }

        public string ItemName { get; set; }

        public string Operation { get; set; }

        public bool? IsAllowed { get; set; }

        public bool? ApplyInheritance { get; set; }
    }
}
