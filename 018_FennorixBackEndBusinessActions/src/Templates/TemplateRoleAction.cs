using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Models.Templates;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The roles a package declares, those of the packages above it, the tenant's system roles,
    /// and one role by id.
    /// </summary>
    public class TemplateRoleAction : BaseActionWithSession
    {
        public TemplateRoleAction(Guid actionId)
            : base(actionId)
        {
        }

        public TemplateRoleMessage GetTemplateSystemRoles(VoidRequest req)
        {
            using (var context = new DataAccessContext())
            {
                // These are the tenant's system roles, not a package's.
                return PackageAction.ToRoleMessage(DataAdapterFactory.Instance.GetTemplateRoleDataAdapter(TenantId).GetSystemRoles(context));
            }
        }

        public TemplateRoleMessage GetTemplateRolesByPackageId(Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                // This goes through the package adapter and returns only the package's own roles,
                // not those of packages above it.
                return PackageAction.ToRoleMessage(DataAdapterFactory.Instance.GetPackageDataAdapter(TenantId).GetRoles(packageId, context));
            }
        }

        public TemplateRoleMessage GetInheritedTemplateRoles(SimplePackageRequestResponse req)
        {
            // The plain request also gets the full roles, members included.
            return this.GetInheritedTemplateRolesFullByPackageId(req.PackageId);
        }

        /// <summary>
        /// The roles of the package and of every package above it, the package's own first, with
        /// their members.
        /// </summary>
        public TemplateRoleMessage GetInheritedTemplateRolesFullByPackageId(Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                var roles = DataAdapterFactory.Instance.GetTemplateRoleDataAdapter(TenantId);
                var package = new Package(packageId);
                // The package's own roles come first, then those of the packages above it, which
                // are loaded with their members.
                return PackageAction.ToRoleMessage(roles.GetRoles(package, context).Concat(roles.GetParentsRolesFull(package, context)));
            }
        }

        public RoleMessage GetTemplateRoleById(Guid roleId)
        {
            // A not-found exception from the lookup is not caught here, unlike in
            // GetTemplateRoleFullById.
            TemplateRole role = this.GetRole(roleId);
            return new RoleMessage { RoleId = role.Id, Name = role.Name };
        }

        /// <summary>
        /// The role and its members; a role that the template's working copy holds and the template
        /// does not store yet has none.
        /// </summary>
        public RoleMessage GetTemplateRoleFullById(Guid roleId)
        {
            TemplateRole role;
            try
            {
                role = this.GetRole(roleId);
            }
            catch (Qframework.Common.Exceptions.ObjectNotFoundException)
            {
                // Only the id is set; the name stays unset and no members are added.
                return new RoleMessage { RoleId = roleId };
            }
            var message = new RoleMessage { RoleId = role.Id, Name = role.Name };
            message.Members.AddRange(role.Members.Select(m => new SimpleSecurityMemberMessage { Id = m.Id, Name = m.Name }));
            return message;
        }

        public TemplateRoleRenderInfoMessage GetTemplateRoleRenderInfoById(Guid roleId)
        {
            TemplateRole role = this.GetRole(roleId);
            return new TemplateRoleRenderInfoMessage
            {
                RoleId = role.Id,
                Name = role.Name,
                Label = role.Label,
                ToolTip = role.ToolTip,
                TabOrder = role.TabOrder,
                IsMultiUser = role.IsMultiUser,
                RestrictsMemberSelection = role.RestrictsMemberSelection,
            };
        }

        /// <summary>
        /// The members of the role whose name holds the search text.
        /// </summary>
        public List<TemplateRoleMemberOptionModel> GetTemplateRoleMembersOptions(TemplateRoleMemberOptionsRequest req)
        {
            return this.GetRole(req.RoleId).Members
                .Where(m => string.IsNullOrEmpty(req.Search) || (m.Name ?? string.Empty).IndexOf(req.Search, StringComparison.CurrentCultureIgnoreCase) >= 0)
                .Select(m => new TemplateRoleMemberOptionModel
                {
                    Id = m.Id,
                    Name = m.Name,
                    SecurityMemberType = Enum.TryParse(m.Type, out SecurityMemberType type) ? type : SecurityMemberType.User,
                }).ToList();
        }

        private TemplateRole GetRole(Guid roleId)
        {
            // The role is built from its id and then filled in place by the adapter.
            var role = new TemplateRole(roleId);
            DataAdapterFactory.Instance.GetTemplateRoleDataAdapter(TenantId).Fill(role);
            return role;
        }
    }
}
