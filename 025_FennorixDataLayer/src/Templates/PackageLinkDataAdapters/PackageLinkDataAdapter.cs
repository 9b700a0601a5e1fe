using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Security;
using Fennorix.Common;
using Fennorix.DataLayer.Lists;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Templates.PackageLinkDataAdapters
{
    /// <summary>
    /// The link trees of packages and of users (a user's own links have an owner), in portable
    /// SQL, with the roles allowed to see each link.
    /// </summary>
    public class PackageLinkDataAdapter : GenericDataAdapter<PackageLink>, IPackageLinkDataAdapter
    {
        private const string ObjectType = "Link";
        /// <summary>
        /// The query ends in an open WHERE, so conditions must begin with " AND"; Read adds the
        /// tenant parameter.
        /// </summary>
        private const string Columns = "SELECT id, package_id, owner_id, parent_id, link_index, name, description, url, target, link_type, icon_name, restrict_permissions FROM package_link WHERE tenant_id = @tenant";

        protected override void FillImplementation(PackageLink persistibleObject, DataAccessContext context)
        {
            PackageLink stored = Read(" AND id = @id", context, DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id)).FirstOrDefault();
            if (stored == null)
                throw new ObjectNotFoundException(ObjectType + " " + persistibleObject.Id);
            // Copies every writable property by reflection except ChildNodes, so the caller keeps
            // its own children list; a new writable property on PackageLink gets copied without a
            // change here.
            foreach (var property in typeof(PackageLink).GetProperties().Where(p => p.CanWrite && p.Name != "ChildNodes"))
                property.SetValue(persistibleObject, property.GetValue(stored));
        }

        protected override void DropImplementation(PackageLink persistibleObject, DataAccessContext context)
        {
            // Children go before the link itself, so a whole subtree is handled deepest first.
            foreach (PackageLink child in GetPackageLinkChildren(persistibleObject, context))
                DropImplementation(child, context);
            ListItemPermissions.Drop(TenantId, ObjectType, "package_link", persistibleObject.Id, context);
        }

        /// <summary>
        /// Inserts the link, or replaces the stored one with the same id, with its permissions; a
        /// new link goes after its siblings.
        /// </summary>
        protected override void UpdateImplementation(PackageLink link, DataAccessContext context)
        {
            // Built by a function so the UPDATE and the INSERT each get their own parameter
            // objects rather than sharing one set.
            Func<IDataParameter[]> parameters = () => new[]
            {
                DataAccessHelper.CreateParameter(context, "id", link.Id),
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "package", Nullable(link.PackageId)),
                DataAccessHelper.CreateParameter(context, "owner", Nullable(link.Owner)),
                DataAccessHelper.CreateParameter(context, "parent", Nullable(link.ParentLinkId)),
                DataAccessHelper.CreateParameter(context, "name", link.Name),
                DataAccessHelper.CreateParameter(context, "description", link.Description),
                DataAccessHelper.CreateParameter(context, "url", link.Url),
                DataAccessHelper.CreateParameter(context, "target", link.Target),
                DataAccessHelper.CreateParameter(context, "type", (int)link.Type),
                DataAccessHelper.CreateParameter(context, "icon", link.IconName),
                DataAccessHelper.CreateParameter(context, "restrict", link.RestrictPermissions)
            };
            // The UPDATE leaves link_index as it is; zero rows affected means no link with this id
            // in the tenant, so it is inserted.
            if (DataAccessHelper.ExecuteNonQuery("UPDATE package_link SET package_id = @package, owner_id = @owner, parent_id = @parent, name = @name, description = @description, url = @url, " +
                    "target = @target, link_type = @type, icon_name = @icon, restrict_permissions = @restrict WHERE id = @id AND tenant_id = @tenant", context, parameters()) == 0)
            {
                DataAccessHelper.ExecuteNonQuery("INSERT INTO package_link (id, tenant_id, package_id, owner_id, parent_id, link_index, name, description, url, target, link_type, icon_name, restrict_permissions) " +
                    "VALUES (@id, @tenant, @package, @owner, @parent, (SELECT COALESCE(MAX(link_index) + 1, 0) FROM package_link WHERE tenant_id = @tenant " +
                    "AND package_id IS NOT DISTINCT FROM @package AND owner_id IS NOT DISTINCT FROM @owner AND parent_id IS NOT DISTINCT FROM @parent), " +
                    "@name, @description, @url, @target, @type, @icon, @restrict)", context, parameters());
            }
            // Permissions are written on both the update and the insert path.
            ListItemPermissions.Write(TenantId, ObjectType, link.Id, link.Permissions, context);
        }

        public virtual bool Exists(Guid linkId, DataAccessContext context)
        {
            return DataAccessHelper.ExecuteScalar("SELECT 1 FROM package_link WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "id", linkId)) != null;
        }

        /// <summary>
        /// Swaps the link with the sibling before (Up) or after (Down) it.
        /// </summary>
        public virtual void MoveLink(PackageLink link, MoveDirection direction, DataAccessContext context)
        {
            // Refreshed from the store so the index and the sibling group come from the stored
            // row, not the caller's copy.
            Fill(link, context);
            List<PackageLink> siblings = Siblings(link, context);
            int position = siblings.FindIndex(l => l.Id == link.Id);
            int other = direction == MoveDirection.Up ? position - 1 : position + 1;
            // Moving the first link up or the last one down does nothing.
            if (other < 0 || other >= siblings.Count)
                return;
            // The two indexes are swapped: a link at 3 with the sibling before it at 1 ends at 1,
            // the sibling at 3.
            SetIndex(link.Id, siblings[other].Index, context);
            SetIndex(siblings[other].Id, link.Index, context);
            link.Index = siblings[other].Index;
        }

        public virtual bool HasUserPermissionsToSeeLink(User user, PackageLink link, DataAccessContext context)
        {
            // An unrestricted link, or one the user owns, is visible without a permission lookup.
            if (!link.RestrictPermissions || link.Owner == user.Id)
                return true;
            return ListItemPermissions.IsAllowed(TenantId, ObjectType, link.Id, 0, new[] { user.Id }, context);
        }

        public virtual List<PackageLink> GetPublicPackageLinksByUrl(string url, DataAccessContext context)
        {
            // Only public links, those without an owner.
            return Read(" AND owner_id IS NULL AND url = @url", context, DataAccessHelper.CreateParameter(context, "url", url));
        }

        /// <summary>
        /// The link tree of the package, or the owner's own tree when an owner is given: the top
        /// links in their order, each with its children.
        /// </summary>
        public virtual List<PackageLink> GetPackageLinks(PackageBase package, User owner, DataAccessContext context)
        {
            List<PackageLink> links = owner != null
                ? Read(" AND owner_id = @owner", context, DataAccessHelper.CreateParameter(context, "owner", owner.Id))
                : Read(" AND owner_id IS NULL AND package_id = @package", context, DataAccessHelper.CreateParameter(context, "package", package.Id));
            // Roots are the links with no parent; a link whose parent is not in the list appears
            // nowhere in the tree.
            return Tree(links, Guid.Empty);
        }

        public virtual List<PackageLink> GetPackageLinksWithRestrictions(PackageBase package, User owner, DataAccessContext context)
        {
            // Same result as GetPackageLinks; no filtering happens here.
            return GetPackageLinks(package, owner, context);
        }

        public virtual List<PackageLink> GetPackageLinksWithPermissionsForRole(SecurityRole role, DataAccessContext context)
        {
            // The 'Link' literal matches ObjectType; @tenant comes from the parameter Read adds.
            return Read(" AND id IN (SELECT object_id FROM list_item_permission WHERE object_type = 'Link' AND role_id = @role AND tenant_id = @tenant)", context,
                DataAccessHelper.CreateParameter(context, "role", role.Id));
        }

        /// <summary>
        /// The package's tree without the links the user may not see, nor their children.
        /// </summary>
        public virtual List<PackageLink> GetPackageLinksRestrictedByPermissions(PackageBase package, User user, DataAccessContext context)
        {
            // A hidden link is removed with its whole subtree, since children are only visited
            // under links that are kept.
            return Restrict(GetPackageLinks(package, null, context), user, context);
        }

        public virtual void UpdateParent(PackageLink link, PackageLink parentLink, DataAccessContext context)
        {
            Fill(link, context);
            // A null parent moves the link to the top level.
            link.ParentLinkId = parentLink == null ? Guid.Empty : parentLink.Id;
            // The link goes after the siblings under its new parent, numbered as on insert.
            DataAccessHelper.ExecuteNonQuery("UPDATE package_link SET parent_id = @parent, link_index = (SELECT COALESCE(MAX(link_index) + 1, 0) FROM package_link WHERE tenant_id = @tenant " +
                "AND package_id IS NOT DISTINCT FROM @package AND owner_id IS NOT DISTINCT FROM @owner AND parent_id IS NOT DISTINCT FROM @parent) WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "parent", Nullable(link.ParentLinkId)),
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "package", Nullable(link.PackageId)),
                DataAccessHelper.CreateParameter(context, "owner", Nullable(link.Owner)),
                DataAccessHelper.CreateParameter(context, "id", link.Id));
        }

        public virtual List<PackageLink> GetPackageLinkChildren(PackageLink link, DataAccessContext context)
        {
            // Direct children only.
            return Read(" AND parent_id = @parent", context, DataAccessHelper.CreateParameter(context, "parent", link.Id));
        }

        public virtual void DropPackageLinks(Guid packageId, User owner, DataAccessContext context)
        {
            // With an owner given, the package id is not used and all of that owner's links are
            // read.
            List<PackageLink> links = owner != null
                ? Read(" AND owner_id = @owner", context, DataAccessHelper.CreateParameter(context, "owner", owner.Id))
                : Read(" AND owner_id IS NULL AND package_id = @package", context, DataAccessHelper.CreateParameter(context, "package", packageId));
            // Permissions are written as null for every link before any row is deleted.
            foreach (PackageLink link in links)
                ListItemPermissions.Write(TenantId, ObjectType, link.Id, null, context);
            // The read is flat, so children are deleted with their parents, one row per statement.
            foreach (PackageLink link in links)
                DataAccessHelper.ExecuteNonQuery("DELETE FROM package_link WHERE tenant_id = @tenant AND id = @id", context,
                    DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                    DataAccessHelper.CreateParameter(context, "id", link.Id));
        }

        /// <summary>
        /// Stores a link at the given place among its siblings, and its children below it, for
        /// the owner given or for the link's package.
        /// </summary>
        public virtual void CreatePackageLinkTree(PackageLink packageLink, User owner, int linkIndex, DataAccessContext context)
        {
            if (packageLink.Id == Guid.Empty)
                packageLink.Id = Guid.NewGuid();
            // Every node in the tree gets the same owner; no owner is stored as NULL.
            packageLink.Owner = owner == null ? Guid.Empty : owner.Id;
            Update(packageLink, context);
            // Update puts a new link after its siblings; this then sets the index the caller asked
            // for.
            SetIndex(packageLink.Id, linkIndex, context);
            int index = 0;
            // A null ChildNodes means no children; children are numbered from 0 in list order.
            foreach (PackageLink child in packageLink.ChildNodes ?? new List<PackageLink>())
            {
                // Children take the parent's id and package, whatever they held before.
                child.ParentLinkId = packageLink.Id;
                child.PackageId = packageLink.PackageId;
                CreatePackageLinkTree(child, owner, index++, context);
            }
        }

        private List<PackageLink> Restrict(List<PackageLink> links, User user, DataAccessContext context)
        {
            List<PackageLink> allowed = links.Where(l => HasUserPermissionsToSeeLink(user, l, context)).ToList();
            foreach (PackageLink link in allowed)
                link.ChildNodes = Restrict(link.ChildNodes, user, context);
            return allowed;
        }

        private static List<PackageLink> Tree(List<PackageLink> links, Guid parentId)
        {
            // OrderBy is stable, so links with equal indexes keep the name order Read gave them.
            List<PackageLink> level = links.Where(l => l.ParentLinkId == parentId).OrderBy(l => l.Index).ToList();
            foreach (PackageLink link in level)
                link.ChildNodes = Tree(links, link.Id);
            return level;
        }

        private List<PackageLink> Siblings(PackageLink link, DataAccessContext context)
        {
            return Read(" AND package_id IS NOT DISTINCT FROM @package AND owner_id IS NOT DISTINCT FROM @owner AND parent_id IS NOT DISTINCT FROM @parent", context,
                DataAccessHelper.CreateParameter(context, "package", Nullable(link.PackageId)),
                DataAccessHelper.CreateParameter(context, "owner", Nullable(link.Owner)),
                DataAccessHelper.CreateParameter(context, "parent", Nullable(link.ParentLinkId)));
        }

        private void SetIndex(Guid linkId, int index, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("UPDATE package_link SET link_index = @index WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "index", index),
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "id", linkId));
        }

        private static object Nullable(Guid id)
        {
            // Read turns NULL back into Guid.Empty, so the empty id round-trips as NULL.
            return id == Guid.Empty ? (object)null : id;
        }

        private List<PackageLink> Read(string where, DataAccessContext context, params IDataParameter[] parameters)
        {
            var links = new List<PackageLink>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(Columns + where + " ORDER BY link_index, name", context,
                parameters.Concat(new[] { DataAccessHelper.CreateParameter(context, "tenant", TenantId) }).ToArray()))
            {
                while (reader.Read())
                    links.Add(new PackageLink
                    {
                        Id = reader.GetGuid(0),
                        PackageId = reader.IsDBNull(1) ? Guid.Empty : reader.GetGuid(1),
                        Owner = reader.IsDBNull(2) ? Guid.Empty : reader.GetGuid(2),
                        ParentLinkId = reader.IsDBNull(3) ? Guid.Empty : reader.GetGuid(3),
                        Index = reader.GetInt32(4),
                        Name = reader.GetString(5),
                        Description = reader.IsDBNull(6) ? null : reader.GetString(6),
                        Url = reader.IsDBNull(7) ? null : reader.GetString(7),
                        Target = reader.IsDBNull(8) ? null : reader.GetString(8),
                        Type = (PackageLinkType)reader.GetInt32(9),
                        IconName = reader.IsDBNull(10) ? null : reader.GetString(10),
                        RestrictPermissions = reader.GetBoolean(11)
                    });
            }
            // Runs after the reader is closed and costs one permission read per link.
            foreach (PackageLink link in links)
                link.Permissions = ListItemPermissions.Read(TenantId, ObjectType, link.Id, context);
            return links;
        }
    }
}
