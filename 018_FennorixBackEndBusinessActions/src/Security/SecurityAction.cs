using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Organization;
using Fennorix.Common;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Security
{
    /// <summary>
    /// A user's security descriptors: the operations his roles allow him in a tool, on a package
    /// and on an organization node (given there or on a node above it).
    /// </summary>
    public class SecurityAction : BaseActionWithSession
    {
        public SecurityAction(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        /// <summary>
        /// The package operations the session's user may do on the package, with those given on its
        /// containers where includeInherited; names that are no package operation are left out.
        /// </summary>
        public List<PackageOperation> GetMyPackageSecurityDescriptorModel(Guid packageId, bool includeInherited)
        {
            using (var context = new DataAccessContext())
            {
                PackageOperation operation;
                var packages = includeInherited ? DataAdapterFactory.Instance.GetPackageDataAdapter(TenantId).GetPackageParents(packageId, context) : new List<Guid> { packageId };
                // The user adapter is asked once per package with a User carrying only the
                // session's Id. Names are made distinct across packages before parsing;
                // Enum.TryParse is case-sensitive here, so a name that differs from a
                // PackageOperation only in case is left out.
                return packages.SelectMany(package => DataAdapterFactory.Instance.GetUserDataAdapter(TenantId).GetPackageSecurityDescriptor(new User(UserId), package, context)).Distinct()
                    .Where(name => Enum.TryParse(name, out operation)).Select(name => (PackageOperation)Enum.Parse(typeof(PackageOperation), name)).ToList();
            }
        }

        /// <summary>
        /// The service answers, and tells its time and the session's tenant.
        /// </summary>
        public ServiceStatusMessage GetStatus(VoidRequest req)
        {
            // IsAvailable is always true, since reaching this method is what shows the service
            // answers; Version is the assembly version of this library.
            return new ServiceStatusMessage
            {
                IsAvailable = true,
                Version = typeof(SecurityAction).Assembly.GetName().Version.ToString(),
                ServerTimeUtc = TimestampFactory.Instance.UTCNow,
                TenantId = TenantId
            };
        }

        /// <summary>
        /// The operations in the tool named by Item of the request's user, or of the session's user.
        /// </summary>
        public List<string> GetToolUserSecurityDescriptor(GenericSecurityItemRequest<string> req)
        {
            using (var context = new DataAccessContext())
            {
                // An empty UserId in the request means the session's user (see RequestUser).
                return DataAdapterFactory.Instance.GetUserDataAdapter(TenantId).GetToolSecurityDescriptor(RequestUser(req.UserId), req.Item, context);
            }
        }

        public List<string> GetOrganizationNodeUserSecurityDescriptor(GenericSecurityItemRequest<Guid> req)
        {
            using (var context = new DataAccessContext())
            {
                return DataAdapterFactory.Instance.GetUserDataAdapter(TenantId).GetOrganizationNodeSecurityDescriptor(RequestUser(req.UserId), req.Item, context);
            }
        }

        public List<string> GetMyOrganizationNodeSecurityDescriptorById(Guid nodeId)
        {
            // No UserId is set, so RequestUser falls back to the session's user.
            return GetOrganizationNodeUserSecurityDescriptor(new GenericSecurityItemRequest<Guid> { Item = nodeId });
        }

        /// <summary>
        /// The session's user's operations on a work queue, which is a node.
        /// </summary>
        public List<string> GetMyWorkQueueUserSecurityDescriptorById(Guid workQueueId)
        {
            return GetMyOrganizationNodeSecurityDescriptorById(workQueueId);
        }

        /// <summary>
        /// kind picks the history in the shared references adapter; only the node history passes an
        /// item id, the others pass null.
        /// </summary>
        private List<T> History<T>(string kind, Guid? itemId) where T : PermissionHistoryResponse, new()
        {
            using (var context = new DataAccessContext())
            {
                return DataAdapterFactory.Instance.GetSecurityMemberReferencesDataAdapter(TenantId).GetHistory<T>(kind, itemId, context);
            }
        }

        public List<GroupPermissionHistoryResponse> GetGroupPermissionHistory(VoidRequest req)
        {
            return History<GroupPermissionHistoryResponse>("Group", null);
        }

        public List<RolPermissionHistoryResponse> GetRolPermissionHistory(VoidRequest req)
        {
            return History<RolPermissionHistoryResponse>("Role", null);
        }

        public List<PackagePermissionHistoryResponse> GetPackagePermissionHistory(VoidRequest req)
        {
            return History<PackagePermissionHistoryResponse>("Package", null);
        }

        public List<SustituteHistoryResponse> GetSubstitutePermissionHistory(VoidRequest req)
        {
            return History<SustituteHistoryResponse>("Substitute", null);
        }

        public List<ManagerPermissionHistoryResponse> GetManagerPermissionHistory(VoidRequest req)
        {
            return History<ManagerPermissionHistoryResponse>("Manager", null);
        }

        public List<PermissionHistoryResponse> GetNodePermissionHistoryById(Guid nodeId)
        {
            return History<PermissionHistoryResponse>("Node", nodeId);
        }

        public List<PermissionHistoryResponse> GetToolPermissionHistory(OrganizationNodeRequest req)
        {
            return History<PermissionHistoryResponse>("Tool", null);
        }

        public List<ToolLogEntryMessage> GetLogInAttemptsHistory(LoginAttemptsRequest req)
        {
            using (var context = new DataAccessContext())
            {
                var nodes = DataAdapterFactory.Instance.GetOrganizationNodeDataAdapter(TenantId);
                // UserName is null when GetMember no longer finds the user, and the entry is still
                // kept.
                return DataAdapterFactory.Instance.GetSecurityRoleDataAdapter(TenantId).GetLogInAttemptsHistory(context, req.From, req.To).Select(entry => new ToolLogEntryMessage
                {
                    SessionId = entry.SessionId,
                    UserId = entry.UserId,
                    UserName = nodes.GetMember(entry.UserId, context)?.Name,
                    ToolName = entry.ToolName,
                    ToolVersion = entry.ToolVersion,
                    EventType = entry.EventType,
                    Timestamp = entry.Timestamp
                }).ToList();
            }
        }

        private User RequestUser(Guid userId)
        {
            // Guid.Empty stands for the session's user, so a caller without a UserId gets his own
            // descriptor.
            return new User(userId == Guid.Empty ? UserId : userId);
        }
    }
}
