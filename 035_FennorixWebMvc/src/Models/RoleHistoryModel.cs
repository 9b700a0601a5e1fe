using System;
using System.Collections.Generic;
using Qframework.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A change of a flow role: the step that made it, when, by whom, how, and the members it left.
    /// </summary>
    public class RoleHistoryModel
    {
        public FlowStepModel Step { get; set; }
        public DateTime TimeModified { get; set; }
        public SimpleUserModel ModifiedBy { get; set; }
        public EditActions EditAction { get; set; }
        public List<RoleMemberModel> Members { get; set; } = new List<RoleMemberModel>();
    }
}
