using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Qframework.Common;
using Qframework.Common.DataLayer;
using System;
using System.Collections.Generic;

namespace Fennorix.DataLayer.Flows.FlowRoleDataAdapters
{
    /// <summary>
    /// Contract for loading and saving the roles of a running flow and the members assigned to
    /// them; every call goes through the given data access context.
    /// </summary>
    public interface IFlowRoleDataAdapter
    {
        /// <summary>
        /// Fills the role members.
        /// </summary>
        /// <param name="flowRole">The role.</param>
        /// <param name="context">The context.</param>
        void FillFlowRoleMembers(FlowRole flowRole, DataAccessContext context);

        /// <summary>
        /// Loads the recorded changes of the role's membership into the role object.
        /// </summary>
        void FillRoleHistory(FlowRole role, DataAccessContext context);

        /// <summary>
        /// Loads only the roles whose ids are listed, rather than every role of the flow.
        /// </summary>
        void FillRoles(Flow flow, Guid[] roleIds, DataAccessContext context);

        /// <summary>
        /// When fillEmptyRoles is false, roles that have no members may be left out of the flow.
        /// </summary>
        void FillRoles(Flow flow, bool fillEmptyRoles, DataAccessContext context);

        /// <summary>
        /// Loads the roles as they stood at the given moment, so the result can differ from the
        /// current membership.
        /// </summary>
        void FillRolesWhen(Flow flow, DateTime dateTime, DataAccessContext context);

        /// <summary>
        /// Returns the members of a single role, without changing the role object.
        /// </summary>
        List<SecurityMember> GetFlowRoleMembers(FlowRole role, DataAccessContext context);

        /// <summary>
        /// Returns the members of all the given roles as one list, so a member may appear once per
        /// role.
        /// </summary>
        List<SecurityMember> GetFlowRoleMembers(List<FlowRole> roles, DataAccessContext context);

        /// <summary>
        /// Reverse lookup that finds every flow role in which the given member appears.
        /// </summary>
        List<FlowRole> GetFlowRolesWithMember(SecurityMember member, DataAccessContext context);

        /// <summary>
        /// Updates the role members.
        /// </summary>
        /// <param name="flowRole">The role.</param>
        /// <param name="currentStep"></param>
        /// <param name="currentStepTo"></param>
        /// <param name="user"></param>
        /// <param name="editAction"></param>
        /// <param name="context">The context.</param>
        void UpdateFlowRoleMembers(FlowRole flowRole, FlowStep currentStep, FlowStepTo currentStepTo, User user, EditActions editAction, DataAccessContext context);

        /// <summary>
        /// Updates the roles of the flow.
        /// </summary>
        /// <param name="flow"></param>
        /// <param name="currentStep"></param>
        /// <param name="currentStepTo"></param>
        /// <param name="user"></param>
        /// <param name="editAction"></param>
        /// <param name="context">The context.</param>
        void UpdateRoles(Flow flow, FlowStep currentStep, FlowStepTo currentStepTo, User user, EditActions editAction, DataAccessContext context);

        /// <summary>
        /// Overloads without a current step-to, or without a step, save the same roles with less
        /// context about where the edit happened.
        /// </summary>
        void UpdateRoles(Flow flow, FlowStep currentStep, User user, EditActions editAction, DataAccessContext context);
        void UpdateRoles(Flow flow, User user, EditActions editAction, DataAccessContext context);
    }
}
