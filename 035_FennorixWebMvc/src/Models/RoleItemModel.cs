using System;
using System.Collections.Generic;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A role of a flow: its members and the history of their changes.
    /// </summary>
    public class RoleItemModel
    {
        public Guid RoleId { get; set; }
        public string Name { get; set; }
        public List<RoleMemberModel> Members { get; set; } = new List<RoleMemberModel>();
        public List<RoleHistoryModel> History { get; set; } = new List<RoleHistoryModel>();
    }
}
