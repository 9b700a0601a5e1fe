using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Organization.References;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Organization;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Organization;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Security
{
    /// <summary>
    /// A role's permissions on packages, list items and links, the operations its users hold on a
    /// node, and the history of the operations given and taken.
    /// </summary>
    public partial class SecurityRoleAction
    {
        private const string OfRole = SecurityMemberReferencesDataAdapter.OfRole;

        /// <summary>
        /// Opens one context per read, and the list is fully built before that context is disposed.
        /// </summary>
        private List<T> References<T>(Func<SecurityMemberReferencesDataAdapter, DataAccessContext, List<T>> read)
        {
            using (var context = new DataAccessContext())
            {
                return read(DataAdapterFactory.Instance.GetSecurityMemberReferencesDataAdapter(TenantId), context);
            }
        }

        internal static List<TemplateViewReference> GetViews(SecurityMemberReferencesDataAdapter references, string roles, Guid id, DataAccessContext context)
        {
            // Each item is (id, name, package id, package name), in that order. GetKpis and
            // GetCharts read the same shape for their own kinds.
            return references.GetListItems("View", roles, id, context).Select(i => new TemplateViewReference { ViewId = i.Item1, ViewName = i.Item2, PackageId = i.Item3, PackageName = i.Item4 }).ToList();
        }

        internal static List<TemplateKpiReference> GetKpis(SecurityMemberReferencesDataAdapter references, string roles, Guid id, DataAccessContext context)
        {
            return references.GetListItems("Kpi", roles, id, context).Select(i => new TemplateKpiReference { KpiId = i.Item1, KpiName = i.Item2, PackageId = i.Item3, PackageName = i.Item4 }).ToList();
        }

        internal static List<TemplateChartReference> GetCharts(SecurityMemberReferencesDataAdapter references, string roles, Guid id, DataAccessContext context)
        {
            return references.GetListItems("Chart", roles, id, context).Select(i => new TemplateChartReference { ChartId = i.Item1, ChartName = i.Item2, PackageId = i.Item3, PackageName = i.Item4 }).ToList();
        }

        public List<PackageOperationReference> GetPackageOperationPermissionsWithRoleById(Guid roleId)
        {
            return References((r, c) => r.GetPackageOperations(OfRole, roleId, c));
        }

        public List<TemplateViewReference> GetTemplateViewPermissionsWithRoleById(Guid roleId)
        {
            return References((r, c) => GetViews(r, OfRole, roleId, c));
        }

        public List<TemplateKpiReference> GetTemplateKpiPermissionsWithRoleById(Guid roleId)
        {
            return References((r, c) => GetKpis(r, OfRole, roleId, c));
        }

        public List<TemplateChartReference> GetTemplateChartPermissionsWithRoleById(Guid roleId)
        {
            return References((r, c) => GetCharts(r, OfRole, roleId, c));
        }

        public List<PackageLinkMessage> GetPackageLinkPermissionsWithRoleById(Guid roleId)
        {
            return References((r, c) => r.GetLinks(false, OfRole, roleId, c));
        }

        /// <summary>
        /// The enabled users of the request's roles, each with the operations he holds on its node.
        /// </summary>
        public List<UserOperationsMessage> EvaluateUserNodeOperations(SecurityOrganizationNodeOperationRequest req)
        {
            using (var context = new DataAccessContext())
            {
                var memberAction = new SecurityMemberAction(ActionGuid);
                var users = DataAdapterFactory.Instance.GetUserDataAdapter(TenantId);
                // An unknown role id throws. Distinct keeps one entry per user even when several
                // roles or members lead to him, in order of first appearance.
                return req.Roles.Role.Cast<SecurityRoleMessage.RoleRow>().SelectMany(row => GetRole(new Guid(row.RoleId), context).Members)
                    .SelectMany(member => memberAction.ResolveUsers(member.Id, context)).Distinct().Select(id =>
                    {
                        var user = new User(id);
                        // Each user is loaded and his descriptor read separately, so every user
                        // costs two reads.
                        users.Fill(user, context);
                        return new UserOperationsMessage { UserId = id, UserName = user.Name, Operations = users.GetOrganizationNodeSecurityDescriptor(user, req.NodeId, context) };
                    }).ToList();
            }
        }

        /// <summary>
        /// Writes the history of the operations the update gives (Create) and takes (Delete) on an item.
        /// </summary>
        private void WriteHistory(string kind, Guid? itemId, string itemName, List<KeyValuePair<Guid, string>> before, Dictionary<Guid, List<string>> after, DataAccessContext context)
        {
            var history = DataAdapterFactory.Instance.GetSecurityMemberReferencesDataAdapter(TenantId);
            // Only roles in the update are compared; a role found only in before writes no
            // history.
            foreach (KeyValuePair<Guid, List<string>> role in after)
            {
                // before holds one pair per operation, so a role's old operations are all of its
                // pairs. An empty result means the role had none.
                List<string> old = before.Where(o => o.Key == role.Key).Select(o => o.Value).ToList();
                // The name is read for each role, and an unknown role throws.
                string roleName = GetRole(role.Key, context).Name;
                // Only the differences are written. With Read and Write before and Read and Export
                // after, Export gets a Create entry, Write gets a Delete entry, and Read gets
                // none.
                foreach (string operation in role.Value.Except(old))
                    history.CreateHistory(kind, itemId, new PermissionHistoryResponse { RoleName = roleName, ItemName = itemName, Operation = operation, IsAllowed = true }, CrudOperation.Create, UserId, context);
                foreach (string operation in old.Except(role.Value))
                    history.CreateHistory(kind, itemId, new PermissionHistoryResponse { RoleName = roleName, ItemName = itemName, Operation = operation, IsAllowed = true }, CrudOperation.Delete, UserId, context);
            }
        }
    }
}
