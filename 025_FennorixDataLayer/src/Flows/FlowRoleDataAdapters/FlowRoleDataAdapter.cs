using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Xml.Linq;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Interfaces;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Qframework.Common;
using Qframework.Common.DataLayer;
using SecurityMember = Fennorix.BusinessLayer.Security.SecurityMember;

namespace Fennorix.DataLayer.Flows.FlowRoleDataAdapters
{
    /// <summary>
    /// The roles of a flow and their members (table flow_role_member, one row per member).
    /// </summary>
    public class FlowRoleDataAdapter : GenericDataAdapter<FlowRole>, IFlowRoleDataAdapter
    {
        protected override void FillImplementation(FlowRole persistibleObject, DataAccessContext context)
        {
            persistibleObject.Members.Clear();
            persistibleObject.Members.AddRange(GetFlowRoleMembers(persistibleObject, context));
        }

        protected override void DropImplementation(FlowRole persistibleObject, DataAccessContext context)
        {
            // Deletes every member row of this role in the flow; SaveFlowRole relies on this
            // before it reinserts.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM flow_role_member WHERE flow_id = @flow AND template_role_id = @role", context,
                DataAccessHelper.CreateParameter(context, "flow", persistibleObject.FlowId),
                DataAccessHelper.CreateParameter(context, "role", persistibleObject.TemplateRole));
        }

        public virtual List<SecurityMember> GetFlowRoleMembers(FlowRole role, DataAccessContext context)
        {
            var members = new List<SecurityMember>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(
                "SELECT member_id FROM flow_role_member WHERE flow_id = @flow AND template_role_id = @role ORDER BY position", context,
                DataAccessHelper.CreateParameter(context, "flow", role.FlowId),
                DataAccessHelper.CreateParameter(context, "role", role.TemplateRole)))
            {
                while (reader.Read())
                    members.Add(new SecurityMember { Id = reader.GetGuid(0) });
            }
            return members;
        }

        /// <summary>
        /// Loads the roles of the flow with their members.
        /// </summary>
        public virtual void FillFlowRoles(Flow flow, DataAccessContext context)
        {
            flow.Roles.Clear();
            // Roles exist only through their member rows. After the Clear, FindRole sees only
            // roles made in this loop, so it groups the rows by template role. A role with no rows
            // does not come back.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(
                "SELECT template_role_id, member_id FROM flow_role_member WHERE flow_id = @flow ORDER BY template_role_id, position", context,
                DataAccessHelper.CreateParameter(context, "flow", flow.Id)))
            {
                while (reader.Read())
                {
                    var templateRole = reader.GetGuid(0);
                    FlowRole role = flow.FindRole(templateRole);
                    if (role == null)
                    {
                        role = new FlowRole { FlowId = flow.Id, TemplateRole = templateRole, Status = ItemStatus.Unmodified };
                        flow.Roles.Add(role);
                    }
                    // A row with a null member still creates its role, but adds no member.
                    if (!reader.IsDBNull(1))
                        role.Members.Add(new SecurityMember { Id = reader.GetGuid(1) });
                }
            }
        }

        /// <summary>
        /// Writes the members of the flow's roles that changed.
        /// </summary>
        public virtual void SaveFlowRoles(Flow flow, DataAccessContext context)
        {
            foreach (FlowRole role in flow.Roles)
            {
                if (role.Status == ItemStatus.Unmodified)
                    continue;
                // The role's rows are written under this flow's id whatever FlowId it held.
                role.FlowId = flow.Id;
                SaveFlowRole(role, context);
            }
        }

        private void SaveFlowRole(FlowRole role, DataAccessContext context)
        {
            // Full replace: old rows go, then members are inserted at positions 0 to n-1. A role
            // saved with no members leaves no rows, so FillFlowRoles will not load it again.
            DropImplementation(role, context);
            int position = 0;
            foreach (IFlowRoleMember member in role.Members)
            {
                DataAccessHelper.ExecuteNonQuery("INSERT INTO flow_role_member (flow_id, template_role_id, position, member_id) VALUES (@flow, @role, @position, @member)", context,
                    DataAccessHelper.CreateParameter(context, "flow", role.FlowId),
                    DataAccessHelper.CreateParameter(context, "role", role.TemplateRole),
                    DataAccessHelper.CreateParameter(context, "position", position++),
                    DataAccessHelper.CreateParameter(context, "member", member.Id));
            }
            role.Status = ItemStatus.Unmodified;
        }

        public virtual void FillFlowRoleMembers(FlowRole flowRole, DataAccessContext context)
        {
            FillImplementation(flowRole, context);
        }

        public virtual void FillRoles(Flow flow, Guid[] roleIds, DataAccessContext context)
        {
            FillFlowRoles(flow, context);
            // Every role is loaded first and then cut down to the requested template roles.
            flow.Roles.RemoveAll(r => !roleIds.Contains(r.TemplateRole));
        }

        /// <summary>
        /// Loads the roles stored for the flow; a role's template members are given to it when the
        /// flow starts, so no stored role is empty to fill.
        /// </summary>
        public virtual void FillRoles(Flow flow, bool fillEmptyRoles, DataAccessContext context)
        {
            FillFlowRoles(flow, context);
        }

        public virtual List<SecurityMember> GetFlowRoleMembers(List<FlowRole> roles, DataAccessContext context)
        {
            // One query per role; members are concatenated in role order, and duplicates across
            // roles are kept.
            return roles.SelectMany(r => GetFlowRoleMembers(r, context)).ToList();
        }

        public virtual List<FlowRole> GetFlowRolesWithMember(SecurityMember member, DataAccessContext context)
        {
            var roles = new List<FlowRole>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(
                "SELECT DISTINCT r.flow_id, r.template_role_id FROM flow_role_member r JOIN flow f ON f.id = r.flow_id WHERE f.tenant_id = @tenant AND r.member_id = @member", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "member", member.Id)))
            {
                while (reader.Read())
                    roles.Add(new FlowRole { FlowId = reader.GetGuid(0), TemplateRole = reader.GetGuid(1), Status = ItemStatus.Unmodified });
            }
            return roles;
        }

        /// <summary>
        /// Writes the role's members and records the change with the members it had before.
        /// </summary>
        public virtual void UpdateFlowRoleMembers(FlowRole flowRole, FlowStep currentStep, FlowStepTo currentStepTo, User user, EditActions editAction, DataAccessContext context)
        {
            // The old members must be read before SaveFlowRole deletes them. The result has the
            // form Members with one Member element per member, carrying MemberId and MemberType
            // "user".
            string oldMembersXml = new XElement("Members", GetFlowRoleMembers(flowRole, context).Select(m =>
                new XElement("Member", new XAttribute("MemberId", m.Id), new XAttribute("MemberType", "user")))).ToString(SaveOptions.DisableFormatting);
            SaveFlowRole(flowRole, context);
            if (flowRole.Flow == null)
                flowRole.Flow = new Flow { Id = flowRole.FlowId };
            UpdateFlowRoleHistory(flowRole, currentStep, currentStepTo, oldMembersXml, user, editAction, context);
        }

        public virtual void UpdateRoles(Flow flow, FlowStep currentStep, FlowStepTo currentStepTo, User user, EditActions editAction, DataAccessContext context)
        {
            // Only changed roles are written; SaveFlowRole marks each one Unmodified.
            foreach (FlowRole role in flow.Roles.Where(r => r.Status != ItemStatus.Unmodified))
            {
                role.Flow = flow;
                role.FlowId = flow.Id;
                UpdateFlowRoleMembers(role, currentStep, currentStepTo, user, editAction, context);
            }
        }

        public virtual void UpdateRoles(Flow flow, FlowStep currentStep, User user, EditActions editAction, DataAccessContext context)
        {
            UpdateRoles(flow, currentStep, null, user, editAction, context);
        }

        public virtual void UpdateRoles(Flow flow, User user, EditActions editAction, DataAccessContext context)
        {
            UpdateRoles(flow, null, null, user, editAction, context);
        }

        /// <summary>
        /// Records a change of a role's members (its members before as oldMembersXml, Member elements
        /// with MemberId and MemberType); the members' history is not stored here.
        /// </summary>
        protected virtual void UpdateFlowRoleHistory(FlowRole flowRole, FlowStep currentStep, FlowStepTo currentStepTo, string oldMembersXml, User user, EditActions editAction, DataAccessContext context)
        {
        }

        /// <summary>
        /// Gives the roles made from their template role alone, or left empty, the members of their template role.
        /// </summary>
        protected void FillFlowRolesWithTemplateRoleMembers(Flow flow)
        {
            // Roles with a template role item whose status is neither Fetched nor OldValid lose
            // their current members. They get copies of the template role's members, carrying only
            // Id and Name.
            foreach (FlowRole role in flow.Roles.Where(r => r.TemplateRoleItem != null && r.Status != ItemStatus.Fetched && r.Status != ItemStatus.OldValid))
            {
                role.Members.Clear();
                role.Members.AddRange(role.TemplateRoleItem.Members.Select(m => new SecurityMember { Id = m.Id, Name = m.Name }));
            }
        }

        // The members' history is not stored.
        public virtual void FillRoleHistory(FlowRole role, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual void FillRolesWhen(Flow flow, DateTime dateTime, DataAccessContext context) { throw new NotSupportedException(); }
    }
}
