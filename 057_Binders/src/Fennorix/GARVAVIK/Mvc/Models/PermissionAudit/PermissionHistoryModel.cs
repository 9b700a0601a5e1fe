using System;

namespace Fennorix.GARVAVIK.Mvc.Models.PermissionAudit
{
    /// <summary>
    /// A change of a permission: when, what, by whom, for which role or member on which item, and
    /// whether the operation became allowed and inheritable.
    /// </summary>
    public class PermissionHistoryModel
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
