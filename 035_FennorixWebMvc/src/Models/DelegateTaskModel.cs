using System;
using System.Collections.Generic;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A task to delegate: the task, its subject, and the roles and members it may go to.
    /// </summary>
    public class DelegateTaskModel
    {
        public Guid FlowId { get; set; }
        public Guid TaskId { get; set; }
        public Guid TaskToId { get; set; }
        public string Subject { get; set; }
        public bool OnlyExternalAddressees { get; set; }
        public List<Guid> DelegateRoles { get; set; } = new List<Guid>();
        public List<Guid> Members { get; set; } = new List<Guid>();
    }
}
