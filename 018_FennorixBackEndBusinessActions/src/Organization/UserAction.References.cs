using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Organization.References;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Organization;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Organization;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Organization
{
    /// <summary>
    /// What refers to a user or another member across the tenant: his permissions through the roles
    /// that hold him directly, his packages, links, flows, tasks and attachments, the logs, the roles
    /// new users are given.
    /// </summary>
    public partial class UserAction
    {
        private const string OfMember = SecurityMemberReferencesDataAdapter.OfMember;

        /// <summary>
        /// Opens one context per read and disposes it on return; the reader hands back a List, so
        /// the rows are already read by then.
        /// </summary>
        private List<T> References<T>(Func<SecurityMemberReferencesDataAdapter, DataAccessContext, List<T>> read)
        {
            using (var context = new DataAccessContext())
            {
                return read(DataAdapterFactory.Instance.GetSecurityMemberReferencesDataAdapter(TenantId), context);
            }
        }

        public List<PackageOperationReference> GetPackageOperationPermissionsWithMemberById(Guid memberId)
        {
            return References((r, c) => r.GetPackageOperations(OfMember, memberId, c));
        }

        public List<TemplateViewReference> GetTemplateViewPermissionsWithMemberById(Guid memberId)
        {
            return References((r, c) => SecurityRoleAction.GetViews(r, OfMember, memberId, c));
        }

        public List<TemplateKpiReference> GetTemplateKpiPermissionsWithMemberById(Guid memberId)
        {
            return References((r, c) => SecurityRoleAction.GetKpis(r, OfMember, memberId, c));
        }

        public List<TemplateChartReference> GetTemplateChartPermissionsWithMemberById(Guid memberId)
        {
            return References((r, c) => SecurityRoleAction.GetCharts(r, OfMember, memberId, c));
        }

        public List<PackageLinkMessage> GetPackageLinkPermissionsWithMemberById(Guid memberId)
        {
            // With false the links come through the member's permissions; with true, as in
            // GetPackageLinksOwnedByUserById, they are the user's own and no member kind is
            // passed.
            return References((r, c) => r.GetLinks(false, OfMember, memberId, c));
        }

        public List<PackageLinkMessage> GetPackageLinksOwnedByUserById(Guid userId)
        {
            return References((r, c) => r.GetLinks(true, null, userId, c));
        }

        public List<SimplePackageRequestResponse> GetPackagesOwnedByUserById(Guid userId)
        {
            // The column name is handed to the adapter as text, so it must match what GetPackages
            // accepts.
            return References((r, c) => r.GetPackages("owner_id", userId, c));
        }

        public List<SimplePackageRequestResponse> GetPackagesCreatedByUserById(Guid userId)
        {
            return References((r, c) => r.GetPackages("created_by", userId, c));
        }

        public List<SimplePackageRequestResponse> GetPackagesModifiedByUserById(Guid userId)
        {
            return References((r, c) => r.GetPackages("modified_by", userId, c));
        }

        public List<SimplePackageRequestResponse> GetPackagesCheckedOutByUserById(Guid userId)
        {
            return References((r, c) => r.GetPackages("checkout_by", userId, c));
        }

        public List<TemplateRoleReference> GetTemplateRolesWithMemberById(Guid memberId)
        {
            return References((r, c) => r.GetTemplateRoles(memberId, c));
        }

        /// <summary>
        /// The entries of the organization's log that the user made.
        /// </summary>
        public List<OrganizationNodeLogEntryResponse> GetNodeLogEntriesWithUserById(Guid userId)
        {
            return References((r, c) => r.GetNodeLogEntries("user_id", userId, c));
        }

        public List<PackageLogEntryResponse> GetPackageLogEntriesWithUserById(Guid userId)
        {
            return References((r, c) => r.GetPackageLogEntries(userId, c));
        }

        public List<FlowLogEntryReference> GetFlowLogEntriesWithUserById(Guid userId)
        {
            return References((r, c) => r.GetFlowLogEntries(userId, c));
        }

        public List<FlowResponse> GetFlowsStartedByUserById(Guid userId)
        {
            // The flag picks the side of the flow: false for the user who started it, true for the
            // one who ended it.
            return References((r, c) => r.GetFlows(false, userId, c));
        }

        public List<FlowResponse> GetFlowsEndedByUserById(Guid userId)
        {
            return References((r, c) => r.GetFlows(true, userId, c));
        }

        public List<AttachmentReference> GetAttachmentsCreatedByUserById(Guid userId)
        {
            return References((r, c) => r.GetAttachments("created_by", userId, c));
        }

        public List<AttachmentReference> GetAttachmentsModifiedByUserById(Guid userId)
        {
            return References((r, c) => r.GetAttachments("modified", userId, c));
        }

        public List<AttachmentReference> GetAttachmentsCheckedOutByUserById(Guid userId)
        {
            return References((r, c) => r.GetAttachments("checked_out_by", userId, c));
        }

        public List<FlowRoleReference> GetFlowRolesWithMemberById(Guid memberId)
        {
            return References((r, c) => r.GetFlowRoles(memberId, c));
        }

        public List<FlowStepToReference> GetFlowStepsToUserById(Guid userId)
        {
            return References((r, c) => r.GetFlowStepsTo(userId, c));
        }

        /// <summary>
        /// The flows area keeps no addressees of stages, so no stage is addressed to a user.
        /// </summary>
        public List<FlowStageToReference> GetFlowStagesToUserById(Guid userId)
        {
            return new List<FlowStageToReference>();
        }

        /// <summary>
        /// The flows area keeps no step actions (README), so none is addressed to a user.
        /// </summary>
        public List<FlowStepActionToReference> GetFlowStepActionsToUserById(Guid userId)
        {
            return new List<FlowStepActionToReference>();
        }

        public OrganizationNodeLogResponse GetUserLogById(Guid userId)
        {
            // Filters on member_id, not on user_id as GetNodeLogEntriesWithUserById does, so this
            // gives the entries about the user rather than those he made.
            return new OrganizationNodeLogResponse { Entries = References((r, c) => r.GetNodeLogEntries("member_id", userId, c)) };
        }

        /// <summary>
        /// Each operation the user holds on a node, with the role and the member (he, a group or a
        /// node above him) it comes through.
        /// </summary>
        public List<NodeOperationTrackingResponse> GetUserNodeOperationTrackingById(Guid userId)
        {
            using (var context = new DataAccessContext())
            {
                var nodes = DataAdapterFactory.Instance.GetOrganizationNodeDataAdapter(TenantId);
                // The member's name is looked up row by row in the same context; MemberName stays
                // null where GetMember returns null.
                return Users.GetNodeOperationTracking(GetUser(userId, context), context).Select(tracking => new NodeOperationTrackingResponse
                {
                    NodeId = tracking.NodeId,
                    NodeName = tracking.NodeName,
                    Operation = tracking.Operation,
                    RoleId = tracking.RoleId,
                    RoleName = tracking.RoleName,
                    MemberId = tracking.MemberId,
                    MemberName = nodes.GetMember(tracking.MemberId, context)?.Name
                }).ToList();
            }
        }

        public void SaveDefaultUserConfiguration(DefaultUserPropertiesRequest req)
        {
            using (var context = new DataAccessContext())
            {
                var roles = DataAdapterFactory.Instance.GetSecurityRoleDataAdapter(TenantId);
                // A null list is taken as empty, and duplicate ids collapse so each role is
                // written once.
                List<Guid> roleIds = (req.SecurityRoles ?? new List<Guid>()).Distinct().ToList();
                // Every requested id must be one of the tenant's roles; a single unknown id
                // rejects the whole request before the defaults are written.
                if (roleIds.Any(id => !roles.GetSecurityRoles(true, true, context).Any(role => role.Id == id)))
                    throw new Qframework.Common.Exceptions.ObjectNotFoundException(Properties.Resources.SecurityRole);
                DataAdapterFactory.Instance.GetSecurityMemberReferencesDataAdapter(TenantId).UpdateDefaultUserRoles(roleIds, context);
            }
        }

        public DefaultUserPropertiesMessage GetDefaultUserProperties()
        {
            var roles = new SecurityRoleAction(ActionGuid);
            // The ids are read in one context that is closed before each id is turned into a
            // simple role through SecurityRoleAction.
            return new DefaultUserPropertiesMessage { SecurityRoles = References((r, c) => r.GetDefaultUserRoles(c)).Select(roles.GetSimpleSecurityRoleById).ToList() };
        }

        /// <summary>
        /// True when the login name is given and no other user of the tenant holds it.
        /// </summary>
        public bool ValidateUserName(ValidateUserNameRequest req)
        {
            // A blank or whitespace-only name is rejected before any database read.
            if (string.IsNullOrWhiteSpace(req.UserName))
                return false;
            using (var context = new DataAccessContext())
            {
                var user = new User { LoginName = req.UserName };
                // A name that is found is still valid when it belongs to the user named in the
                // request, so saving a user under his own unchanged login name passes.
                return !Users.FillForLogon(user, context) || user.Id == req.UserId;
            }
        }
    }
}
