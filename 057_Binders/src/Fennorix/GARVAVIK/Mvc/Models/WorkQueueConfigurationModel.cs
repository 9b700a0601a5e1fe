using System;
using System.Collections.Generic;
using Fennorix.GARVAVIK.Mvc.Models.Members;
using Qframework.Web.Mvc.Models;

namespace Fennorix.GARVAVIK.Mvc.Models
{
    /// <summary>
    /// A work queue node's configuration: who may see, act on and sign its tasks, whom it notifies and
    /// when it is valid.
    /// </summary>
    public class WorkQueueConfigurationModel
    {
        public Guid NodeId { get; set; }
        public List<SecurityRoleModel> SecurityRoles { get; set; } = new List<SecurityRoleModel>();
        public bool NotifiesNewTasks { get; set; }
        public bool NotifiesTimeActions { get; set; }
        public bool NotifiesSignature { get; set; }
        public bool DefinesMembersToNotify { get; set; }
        public List<SecurityMemberModel> MembersToNotify { get; set; } = new List<SecurityMemberModel>();
        public bool DefinesValidity { get; set; }
        public DateTimeOffset? ValidFrom { get; set; }
        public DateTimeOffset? ValidTo { get; set; }
    }
}
