/*
 * Declares template role data access beyond generic persistence. It covers dropping and updating
 * role members and restrictions, existence checks, and role lookups by package, member, parent
 * packages, system scope or name. It also manages a per-role round-robin rule that keeps a last
 * chosen user id.
 */
using System;
using System.Collections.Generic;
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer.Interfaces;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Security;
using Fennorix.BusinessLayer.Templates.Items;

namespace Fennorix.DataLayer.Templates.TemplateRoleDataAdapters
{
	public partial interface ITemplateRoleDataAdapter : IDataAdapter<TemplateRole>
	{
		void DropRoleMembers(TemplateRole role, DataAccessContext context);

		void UpdateRoleMembers(TemplateRole role, DataAccessContext context);

		void DropRoleRestrictions(TemplateRole role, DataAccessContext context);

		void UpdateRoleRestrictions(TemplateRole role, DataAccessContext context);

		/// <summary>
		/// Existence is checked for an ITemplateRoleMember argument rather than a TemplateRole.
		/// </summary>
		bool Exists(ITemplateRoleMember role, DataAccessContext context);

		List<TemplateRole> GetRoles(PackageBase packageBase, DataAccessContext context);

		List<TemplateRole> GetRolesWithMember(SecurityMember member, DataAccessContext context);
		/// <summary>
		/// Returns the id of a user chosen from the given members for this role, the same kind of
		/// value the next two methods read and store.
		/// </summary>
		Guid GetNextRoundRobinUserFromMembers(List<SecurityMember> members, TemplateRole templateRole, DataAccessContext context);
		Guid GetLastRoundRobinUserId(TemplateRole templateRole, DataAccessContext context);
		/// <summary>
		/// Write counterpart of GetLastRoundRobinUserId, taking the id to store for the role.
		/// </summary>
		void UpdateLastRoundRobinUserId(TemplateRole templateRole, Guid nextUserId, DataAccessContext context);
		/// <summary>
		/// The rule can be created, tested for and dropped per role through this method and the two
		/// after it.
		/// </summary>
		void CreateRoleRoundRobinRule(TemplateRole templateRole, DataAccessContext context);
		bool ExistsRoleRoundRobinRule(TemplateRole templateRole, DataAccessContext context);
		void DropRoleRoundRobinRule(TemplateRole templateRole, DataAccessContext context);
        List<TemplateRole> GetSystemRoles(DataAccessContext context);
        List<TemplateRole> GetParentsRoles(PackageBase packageBase, DataAccessContext context);
        List<TemplateRole> GetParentsRolesFull(PackageBase packageBase, DataAccessContext context);
        List<TemplateRole> SearchByName(string name, List<Guid> packagesToSearch, DataAccessContext context);
	}
}
