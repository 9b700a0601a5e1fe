using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Interfaces;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// A role of a flow, made from a template role, with its members.
    /// </summary>
    public class FlowRole
    {
        private List<IFlowRoleMember> members = new List<IFlowRoleMember>();

        public Guid FlowId { get; set; }

        public Guid TemplateRole { get; set; }

        public string Name { get; set; }

        public bool IsMultiUser { get; set; }

        public ItemStatus Status { get; set; }

        public List<IFlowRoleMember> Members { get { return members; } set { members = value; } }
    }
}
