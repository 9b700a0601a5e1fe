using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer.Templates.PackageDataAdapters;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Templates
{
    /// <summary>
    /// The items of one kind that packages declare (table package_item, item_type the entity's
    /// class name): a package's own, those of the packages above it, and a search by name.
    /// </summary>
    public class PackageItemDataAdapter<T> : GenericDataAdapter<T> where T : PackageItem, new()
    {
        /// <summary>
        /// The query ends in an open WHERE, so every condition passed to Read must begin with "
        /// AND".
        /// </summary>
        private const string Columns = "SELECT id, package_id, name, description, configuration, executable_by FROM package_item WHERE tenant_id = @tenant AND item_type = @type";

        private IDbDataParameter P(DataAccessContext context, string name, object value)
        {
            return DataAccessHelper.CreateParameter(context, name, value);
        }

        private List<T> Read(string condition, DataAccessContext context, params IDbDataParameter[] parameters)
        {
            var items = new List<T>();
            // Tenant and item type are bound on every read; the type is the class's short name,
            // the same value UpdateImplementation inserts, so each T sees only its own rows.
            var all = new List<IDbDataParameter> { P(context, "tenant", TenantId), P(context, "type", typeof(T).Name) };
            all.AddRange(parameters);
            // Read appends the ORDER BY, so a condition must not carry its own.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(Columns + condition + " ORDER BY name", context, all.ToArray()))
            {
                while (reader.Read())
                {
                    var item = new T
                    {
                        Id = reader.GetGuid(0),
                        PackageId = reader.GetGuid(1),
                        Name = reader.GetString(2),
                        Description = reader.IsDBNull(3) ? null : reader.GetString(3),
                        Configuration = reader.IsDBNull(4) ? null : reader.GetString(4),
                    };
                    // Only a Bot reads executable_by; for other types the column is ignored.
                    var bot = item as Bot;
                    if (bot != null && !reader.IsDBNull(5))
                        bot.ExecutableBy = reader.GetGuid(5);
                    // Runs after Configuration and ExecutableBy are set, so it works on the stored
                    // values.
                    bot?.ReadConfiguration();
                    items.Add(item);
                }
            }
            return items;
        }

        public T GetItem(Guid id, DataAccessContext context)
        {
            // Null when no row with this id exists in the tenant under T's type.
            return Read(" AND id = @id", context, P(context, "id", id)).FirstOrDefault();
        }

        public List<T> GetItems(Guid packageId, DataAccessContext context)
        {
            return Read(" AND package_id = @package", context, P(context, "package", packageId));
        }

        /// <summary>
        /// The items of the packages above the given one, the nearest first.
        /// </summary>
        public List<T> GetParentsItems(PackageBase package, DataAccessContext context)
        {
            var packages = new PackageDataAdapter { TenantId = TenantId };
            // Skips the first id of the chain and reads each remaining package with its own query,
            // keeping the chain's order.
            return packages.GetPackageParents(package.Id, context).Skip(1).SelectMany(id => GetItems(id, context)).ToList();
        }

        public List<T> SearchByName(string name, List<Guid> packagesToSearch, DataAccessContext context)
        {
            // A null name becomes empty, so the pattern is '%%' and matches every name. The
            // package filter runs in memory after the query: a null list keeps every package, an
            // empty list keeps none.
            return Read(" AND lower(name) LIKE '%' || lower(@name) || '%'", context, P(context, "name", name ?? string.Empty))
                .Where(i => packagesToSearch == null || packagesToSearch.Contains(i.PackageId)).ToList();
        }

        public bool Exists(T item, DataAccessContext context)
        {
            return GetItem(item.Id, context) != null;
        }

        protected override void FillImplementation(T persistibleObject, DataAccessContext context)
        {
            // Throws ObjectNotFoundException when the id has no row in this tenant under T's type.
            T stored = GetItem(persistibleObject.Id, context);
            if (stored == null)
                throw new ObjectNotFoundException(typeof(T).Name + " " + persistibleObject.Id);
            persistibleObject.PackageId = stored.PackageId;
            persistibleObject.Name = stored.Name;
            persistibleObject.Description = stored.Description;
            persistibleObject.Configuration = stored.Configuration;
            var bot = stored as Bot;
            if (bot != null)
            {
                // If stored is a Bot then T derives from Bot, so this cast cannot fail; it goes
                // through object because T does not convert to Bot directly.
                var filled = (Bot)(object)persistibleObject;
                filled.ExecutableBy = bot.ExecutableBy;
                filled.Notification = bot.Notification;
                filled.Parameters = bot.Parameters;
                filled.Timeout = bot.Timeout;
            }
        }

        protected override void DropImplementation(T persistibleObject, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM package_item WHERE tenant_id = @tenant AND id = @id", context,
                P(context, "tenant", TenantId), P(context, "id", persistibleObject.Id));
        }

        /// <summary>
        /// Inserts the item, or replaces its stored row; an item without an id gets a new one.
        /// </summary>
        protected override void UpdateImplementation(T persistibleObject, DataAccessContext context)
        {
            // The id is set before the delete so that the delete and the insert act on the same
            // row; a new id matches nothing and the delete does nothing.
            if (persistibleObject.Id == Guid.Empty)
                persistibleObject.Id = Guid.NewGuid();
            DropImplementation(persistibleObject, context);
            var bot = persistibleObject as Bot;
            DataAccessHelper.ExecuteNonQuery("INSERT INTO package_item (id, tenant_id, package_id, item_type, name, description, configuration, executable_by) " +
                                             "VALUES (@id, @tenant, @package, @type, @name, @description, @configuration, @executableBy)", context,
                P(context, "id", persistibleObject.Id), P(context, "tenant", TenantId), P(context, "package", persistibleObject.PackageId), P(context, "type", typeof(T).Name),
                P(context, "name", persistibleObject.Name), P(context, "description", persistibleObject.Description), P(context, "configuration", persistibleObject.Configuration),
                P(context, "executableBy", bot == null || bot.ExecutableBy == Guid.Empty ? (object)null : bot.ExecutableBy));
        }
    }
}
