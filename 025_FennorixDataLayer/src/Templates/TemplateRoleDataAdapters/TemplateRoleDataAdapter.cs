using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer.Interfaces;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Security;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer.Templates.PackageDataAdapters;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateRoleDataAdapters
{
    /// <summary>
    /// The roles of packages, their members and restrictions and their round-robin rule, in
    /// portable SQL.
    /// </summary>
    public partial class TemplateRoleDataAdapter : GenericDataAdapter<TemplateRole>, ITemplateRoleDataAdapter
    {
        /// <summary>
        /// A new package adapter is built on every access and carries this adapter's tenant.
        /// </summary>
        private PackageDataAdapter Packages
        {
            get { return new PackageDataAdapter { TenantId = TenantId }; }
        }

        private IDataParameter P(DataAccessContext context, string name, object value)
        {
            return DataAccessHelper.CreateParameter(context, name, value);
        }

        public void DropRoleMembers(TemplateRole role, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM template_role_member WHERE role_id = @role", context, P(context, "role", role.Id));
        }

        public void UpdateRoleMembers(TemplateRole role, DataAccessContext context)
        {
            Packages.UpdateRoleMembers(role, context);
        }

        public void DropRoleRestrictions(TemplateRole role, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM template_role_restriction WHERE role_id = @role", context, P(context, "role", role.Id));
        }

        public void UpdateRoleRestrictions(TemplateRole role, DataAccessContext context)
        {
            Packages.UpdateRoleRestrictions(role, context);
        }

        public bool Exists(ITemplateRoleMember role, DataAccessContext context)
        {
            // True when this id is a member of any role of the tenant.
            return DataAccessHelper.ExecuteScalar("SELECT 1 FROM template_role_member m JOIN template_role r ON r.id = m.role_id WHERE r.tenant_id = @tenant AND m.member_id = @id", context,
                P(context, "tenant", TenantId), P(context, "id", role.Id)) != null;
        }

        public List<TemplateRole> GetRoles(PackageBase packageBase, DataAccessContext context)
        {
            return Packages.GetRoles(packageBase.Id, context);
        }

        public List<TemplateRole> GetRolesWithMember(SecurityMember member, DataAccessContext context)
        {
            // SQL finds the packages with a role holding the member. Each package's roles are then
            // re-read and kept only if they list the member.
            return RolesOf("SELECT DISTINCT r.package_id FROM template_role r JOIN template_role_member m ON m.role_id = r.id WHERE r.tenant_id = @tenant AND m.member_id = @key", context, P(context, "key", member.Id))
                .Where(r => r.Members.Any(m => m.Id == member.Id)).ToList();
        }

        public List<TemplateRole> GetSystemRoles(DataAccessContext context)
        {
            // Only packages holding a system role are read, and only their system roles are kept.
            return RolesOf("SELECT DISTINCT package_id FROM template_role WHERE tenant_id = @tenant AND is_system", context)
                .Where(r => r.IsSystem).ToList();
        }

        private List<TemplateRole> RolesOf(string packagesSql, DataAccessContext context, params IDataParameter[] parameters)
        {
            var packages = new List<Guid>();
            // @tenant is always bound first, ahead of the caller's parameters, so packagesSql must
            // filter on @tenant.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(packagesSql, context, new[] { P(context, "tenant", TenantId) }.Concat(parameters).ToArray()))
            {
                while (reader.Read())
                    packages.Add(reader.GetGuid(0));
            }
            // Roles are read once per package id the query returns.
            return packages.SelectMany(id => Packages.GetRoles(id, context)).ToList();
        }

        /// <summary>
        /// The roles of the packages above the given one.
        /// </summary>
        public List<TemplateRole> GetParentsRoles(PackageBase packageBase, DataAccessContext context)
        {
            return Packages.GetPackageParents(packageBase.Id, context).Skip(1).SelectMany(id => Packages.GetRoles(id, context)).ToList();
        }

        /// <summary>
        /// The roles of the packages above the given one, with their members and restrictions.
        /// </summary>
        public List<TemplateRole> GetParentsRolesFull(PackageBase packageBase, DataAccessContext context)
        {
            return GetParentsRoles(packageBase, context);
        }

        public List<TemplateRole> SearchByName(string name, List<Guid> packagesToSearch, DataAccessContext context)
        {
            var found = Packages.SearchItems("template_role", name, packagesToSearch, context);
            return found.Select(f => f.Item3).Distinct().SelectMany(id => Packages.GetRoles(id, context)).Where(r => found.Any(f => f.Item1 == r.Id)).ToList();
        }

        /// <summary>
        /// The member after the one the role gave its last task to, in the order of their ids; the
        /// first member when there was none.
        /// </summary>
        public Guid GetNextRoundRobinUserFromMembers(List<SecurityMember> members, TemplateRole templateRole, DataAccessContext context)
        {
            // An empty member list returns Guid.Empty before the modulo below, which would divide
            // by zero.
            if (members.Count == 0)
                return Guid.Empty;
            // Sorting by id gives the same rotation whatever order the members come in.
            var ordered = members.Select(m => m.Id).OrderBy(id => id).ToList();
            // IndexOf gives -1 when the last user is not a member or none is stored, so (-1 + 1) %
            // n picks the first member.
            int last = ordered.IndexOf(GetLastRoundRobinUserId(templateRole, context));
            // With 3 members and the last at index 2, (2 + 1) % 3 = 0 wraps back to the first.
            return ordered[(last + 1) % ordered.Count];
        }

        public Guid GetLastRoundRobinUserId(TemplateRole templateRole, DataAccessContext context)
        {
            object last = DataAccessHelper.ExecuteScalar("SELECT last_user_id FROM template_role_round_robin WHERE role_id = @role", context, P(context, "role", templateRole.Id));
            // Guid.Empty stands for a role that has no round-robin row.
            return last == null ? Guid.Empty : (Guid)last;
        }

        public void UpdateLastRoundRobinUserId(TemplateRole templateRole, Guid nextUserId, DataAccessContext context)
        {
            // The UPDATE changes nothing when the role has no round-robin row, so
            // CreateRoleRoundRobinRule has to run first.
            DataAccessHelper.ExecuteNonQuery("UPDATE template_role_round_robin SET last_user_id = @user WHERE role_id = @role", context,
                P(context, "user", nextUserId), P(context, "role", templateRole.Id));
        }

        public void CreateRoleRoundRobinRule(TemplateRole templateRole, DataAccessContext context)
        {
            // ON CONFLICT DO NOTHING turns a conflicting insert, such as a second call for the
            // same role, into a no-op. last_user_id is left to the column default.
            DataAccessHelper.ExecuteNonQuery("INSERT INTO template_role_round_robin (role_id) VALUES (@role) ON CONFLICT DO NOTHING", context, P(context, "role", templateRole.Id));
        }

        public bool ExistsRoleRoundRobinRule(TemplateRole templateRole, DataAccessContext context)
        {
            return DataAccessHelper.ExecuteScalar("SELECT 1 FROM template_role_round_robin WHERE role_id = @role", context, P(context, "role", templateRole.Id)) != null;
        }

        public void DropRoleRoundRobinRule(TemplateRole templateRole, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM template_role_round_robin WHERE role_id = @role", context, P(context, "role", templateRole.Id));
        }

        protected override void FillImplementation(TemplateRole persistibleObject, DataAccessContext context)
        {
            object packageId = DataAccessHelper.ExecuteScalar("SELECT package_id FROM template_role WHERE tenant_id = @tenant AND id = @id", context,
                P(context, "tenant", TenantId), P(context, "id", persistibleObject.Id));
            // The null check comes before the cast, so a missing role raises
            // ObjectNotFoundException.
            if (packageId == null)
                throw new Qframework.Common.Exceptions.ObjectNotFoundException("TemplateRole " + persistibleObject.Id);
            // First throws if the package's roles do not contain the id.
            var stored = Packages.GetRoles((Guid)packageId, context).First(r => r.Id == persistibleObject.Id);
            // Every writable public property is copied from the stored role, so new settable
            // properties are filled without a change here.
            foreach (var property in typeof(TemplateRole).GetProperties().Where(p => p.CanWrite))
                property.SetValue(persistibleObject, property.GetValue(stored));
        }

        protected override void DropImplementation(TemplateRole persistibleObject, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM template_role WHERE tenant_id = @tenant AND id = @id", context,
                P(context, "tenant", TenantId), P(context, "id", persistibleObject.Id));
        }
    }
}
