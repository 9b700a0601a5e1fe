using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Lists
{
    /// <summary>
    /// Stores the views, charts and KPIs of packages and users in portable SQL: each one is a row of
    /// template_list_item that keeps its name, owner, flags and type in columns and its layout,
    /// filters and sorting as the XML of its entity, with the roles allowed on it in
    /// list_item_permission. The adapter of each kind maps its entity to and from a row.
    /// </summary>
    public abstract class TemplateListItemDataAdapter<TEntity> : GenericDataAdapter<TEntity> where TEntity : class
    {
        protected const string ItemColumns = "id, package_id, owner_id, name, description, item_type, is_highlight, is_system, restrict_permissions, definition";

        /// <summary>
        /// View, Chart or Kpi: the item_kind of the rows and the object_type of their permissions.
        /// </summary>
        protected abstract string Kind { get; }

        protected abstract ListItemRow ToRow(TEntity entity);

        protected abstract void FromRow(TEntity entity, ListItemRow row);

        protected abstract TEntity NewEntity();

        protected override void FillImplementation(TEntity persistibleObject, DataAccessContext context)
        {
            FromRow(persistibleObject, ReadRow(ToRow(persistibleObject).Id, context));
        }

        /// <summary>
        /// The item of an id; fails when there is none.
        /// </summary>
        public TEntity Read(Guid id, DataAccessContext context)
        {
            return ToEntity(ReadRow(id, context));
        }

        /// <summary>
        /// The columns of an item: its id, owner, name, flags and permissions.
        /// </summary>
        public ListItemRow RowOf(TEntity entity)
        {
            return ToRow(entity);
        }

        protected override void DropImplementation(TEntity persistibleObject, DataAccessContext context)
        {
            Guid id = ToRow(persistibleObject).Id;
            ListItemPermissions.Write(TenantId, Kind, id, new List<PackageItemPermission>(), context);
            DataAccessHelper.ExecuteNonQuery("DELETE FROM template_list_item WHERE tenant_id = @tenant AND item_kind = @kind AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "kind", Kind),
                DataAccessHelper.CreateParameter(context, "id", id));
        }

        /// <summary>
        /// Inserts the item, or replaces the stored one with the same id, with its permissions.
        /// </summary>
        protected override void UpdateImplementation(TEntity entity, DataAccessContext context)
        {
            ListItemRow row = ToRow(entity);
            IDataParameter[] parameters =
            {
                DataAccessHelper.CreateParameter(context, "id", row.Id),
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "kind", Kind),
                DataAccessHelper.CreateParameter(context, "package", row.PackageId == Guid.Empty ? (object)null : row.PackageId),
                DataAccessHelper.CreateParameter(context, "owner", row.OwnerId == Guid.Empty ? (object)null : row.OwnerId),
                DataAccessHelper.CreateParameter(context, "name", row.Name),
                DataAccessHelper.CreateParameter(context, "description", row.Description),
                DataAccessHelper.CreateParameter(context, "type", row.ItemType),
                DataAccessHelper.CreateParameter(context, "highlight", row.IsHighlight),
                DataAccessHelper.CreateParameter(context, "system", row.IsSystem),
                DataAccessHelper.CreateParameter(context, "restrict", row.RestrictPermissions),
                DataAccessHelper.CreateParameter(context, "definition", row.Definition)
            };
            int updated = DataAccessHelper.ExecuteNonQuery("UPDATE template_list_item SET package_id = @package, owner_id = @owner, name = @name, description = @description, " +
                "item_type = @type, is_highlight = @highlight, is_system = @system, restrict_permissions = @restrict, definition = @definition " +
                "WHERE id = @id AND tenant_id = @tenant AND item_kind = @kind", context, parameters);
            if (updated == 0)
                DataAccessHelper.ExecuteNonQuery("INSERT INTO template_list_item (id, tenant_id, item_kind, package_id, owner_id, name, description, item_type, is_highlight, is_system, restrict_permissions, definition) " +
                    "VALUES (@id, @tenant, @kind, @package, @owner, @name, @description, @type, @highlight, @system, @restrict, @definition)", context,
                    parameters.Select(p => DataAccessHelper.CreateParameter(context, p.ParameterName, p.Value)).ToArray());
            ListItemPermissions.Write(TenantId, Kind, row.Id, row.Permissions, context);
        }

        public virtual bool Exists(TEntity entity, DataAccessContext context)
        {
            return Exists(ToRow(entity).Id, context);
        }

        public bool Exists(Guid id, DataAccessContext context)
        {
            return DataAccessHelper.ExecuteScalar("SELECT 1 FROM template_list_item WHERE tenant_id = @tenant AND item_kind = @kind AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "kind", Kind),
                DataAccessHelper.CreateParameter(context, "id", id)) != null;
        }

        /// <summary>
        /// The items of the owner, or when no owner is given the shared items of the packages
        /// listed (and of the packages above them, when inherited ones are included), restricted to highlighted ones and to some types when asked.
        /// </summary>
        protected List<TEntity> GetItems(IEnumerable<Guid> packageList, bool includeInherited, Guid owner, bool highlightOnly, IEnumerable<int> typeRestrictions, DataAccessContext context)
        {
            var parameters = new List<IDataParameter>();
            string where;
            if (owner != Guid.Empty)
            {
                where = "owner_id = @owner";
                parameters.Add(DataAccessHelper.CreateParameter(context, "owner", owner));
            }
            else
                where = "owner_id IS NULL AND " + (includeInherited ? ListItemPermissions.InPackagesAbove("package_id", packageList, parameters, context)
                    : ListItemPermissions.InList("package_id", packageList, parameters, context));
            if (highlightOnly)
                where += " AND is_highlight";
            if (typeRestrictions != null && typeRestrictions.Any())
                where += " AND item_type IN (" + string.Join(", ", typeRestrictions.Select(t => t.ToString(System.Globalization.CultureInfo.InvariantCulture))) + ")";
            return ReadRows(where, context, parameters.ToArray()).Select(ToEntity).ToList();
        }

        /// <summary>
        /// The items the user may see: those that restrict no permissions and those allowed to
        /// one of the user's roles or of the users substituted.
        /// </summary>
        protected List<TEntity> GetItemsRestrictedByPermissions(List<TEntity> items, Guid userId, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context)
        {
            return items.Where(item => IsUserAllowed(userId, ToRow(item), userSubstitutedMembers, context)).ToList();
        }

        public bool IsUserAllowed(Guid userId, ListItemRow row, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context)
        {
            if (!row.RestrictPermissions || row.OwnerId == userId)
                return true;
            return ListItemPermissions.IsAllowed(TenantId, Kind, row.Id, 0, new[] { userId }.Concat(userSubstitutedMembers ?? Enumerable.Empty<Guid>()), context);
        }

        /// <summary>
        /// The items a role has a permission on.
        /// </summary>
        protected List<TEntity> GetItemsWithPermissionsForRole(Guid roleId, DataAccessContext context)
        {
            return ReadRows("id IN (SELECT object_id FROM list_item_permission WHERE object_type = @kind AND role_id = @role AND tenant_id = @tenant)", context,
                DataAccessHelper.CreateParameter(context, "role", roleId)).Select(ToEntity).ToList();
        }

        /// <summary>
        /// The entity that a row's definition holds, with every property of the definition copied
        /// into the given entity; the caller sets the properties kept in columns.
        /// </summary>
        protected static TEntity ReadDefinition(TEntity entity, ListItemRow row)
        {
            TEntity stored = SerializationUtility.XmlToObject<TEntity>(row.Definition);
            foreach (var property in typeof(TEntity).GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
                property.SetValue(entity, property.GetValue(stored));
            return entity;
        }

        private TEntity ToEntity(ListItemRow row)
        {
            TEntity entity = NewEntity();
            FromRow(entity, row);
            return entity;
        }

        private ListItemRow ReadRow(Guid id, DataAccessContext context)
        {
            ListItemRow row = ReadRows("id = @id", context, DataAccessHelper.CreateParameter(context, "id", id)).FirstOrDefault();
            if (row == null)
                throw new ObjectNotFoundException(Kind + " " + id);
            return row;
        }

        private List<ListItemRow> ReadRows(string where, DataAccessContext context, params IDataParameter[] parameters)
        {
            var all = new List<IDataParameter>(parameters)
            {
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "kind", Kind)
            };
            var rows = new List<ListItemRow>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT " + ItemColumns + " FROM template_list_item WHERE tenant_id = @tenant AND item_kind = @kind AND " + where + " ORDER BY name", context, all.ToArray()))
            {
                while (reader.Read())
                    rows.Add(new ListItemRow
                    {
                        Id = reader.GetGuid(0),
                        PackageId = reader.IsDBNull(1) ? Guid.Empty : reader.GetGuid(1),
                        OwnerId = reader.IsDBNull(2) ? Guid.Empty : reader.GetGuid(2),
                        Name = reader.GetString(3),
                        Description = reader.IsDBNull(4) ? null : reader.GetString(4),
                        ItemType = reader.GetInt32(5),
                        IsHighlight = reader.GetBoolean(6),
                        IsSystem = reader.GetBoolean(7),
                        RestrictPermissions = reader.GetBoolean(8),
                        Definition = reader.GetString(9)
                    });
            }
            foreach (ListItemRow row in rows)
                row.Permissions = ListItemPermissions.Read(TenantId, Kind, row.Id, context);
            return rows;
        }
    }
}
