using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Security;
using Fennorix.BusinessLayer.Templates.Views;
using Fennorix.Common;
using Fennorix.DataLayer.Lists;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateViewDataAdapters
{
    /// <summary>
    /// The list views of packages and users in portable SQL.
    /// </summary>
    public class TemplateViewDataAdapter : TemplateListItemDataAdapter<TemplateView>, ITemplateViewDataAdapter
    {
        protected override string Kind { get { return "View"; } }

        protected override TemplateView NewEntity()
        {
            return new TemplateView();
        }

        protected override ListItemRow ToRow(TemplateView entity)
        {
            return new ListItemRow
            {
                Id = entity.Id,
                PackageId = entity.Container == null ? Guid.Empty : entity.Container.Id,
                OwnerId = entity.Owner,
                Name = entity.Name,
                Description = entity.Description,
                ItemType = (int)entity.ListType,
                IsHighlight = entity.IsHighlightView,
                IsSystem = entity.IsSystemView,
                RestrictPermissions = entity.RestrictPermissions,
                Definition = SerializationUtility.ObjectToXmlString(entity),
                Permissions = entity.Permissions
            };
        }

        protected override void FromRow(TemplateView entity, ListItemRow row)
        {
            ReadDefinition(entity, row);
            entity.Id = row.Id;
            entity.Container = row.PackageId == Guid.Empty ? null : new Package(row.PackageId);
            entity.Owner = row.OwnerId;
            entity.Name = row.Name;
            entity.Description = row.Description;
            entity.ListType = (ViewType)row.ItemType;
            entity.IsHighlightView = row.IsHighlight;
            entity.IsSystemView = row.IsSystem;
            entity.RestrictPermissions = row.RestrictPermissions;
            entity.Permissions = row.Permissions;
        }

        public List<TemplateView> GetViews(PackageBase packageBase, TemplateViewConstraints constraints, DataAccessContext context)
        {
            List<TemplateView> views = GetItems(PackageList(packageBase, constraints.PackageList), constraints.ListOwner, constraints.HighlightOnly,
                constraints.ViewTypeRestrictions == null ? null : constraints.ViewTypeRestrictions.Select(t => (int)t), context);
            return constraints.IgnoreIsSystemView ? views : views.Where(v => v.IsSystemView == constraints.SystemView).ToList();
        }

        public List<TemplateView> GetViewsWithPermissionsForRole(SecurityRole role, DataAccessContext context)
        {
            return GetItemsWithPermissionsForRole(role.Id, context);
        }

        public List<TemplateView> GetViewsRestrictedByPermissions(PackageBase packageBase, TemplateViewConstraints constraints, User user, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context)
        {
            return GetItemsRestrictedByPermissions(GetViews(packageBase, constraints, context), user.Id, userSubstitutedMembers, context);
        }

        public bool IsUserAllowedToAccessView(User user, TemplateView view, IEnumerable<Guid> userSubstitutedMembers, DataAccessContext context)
        {
            return IsUserAllowed(user.Id, ToRow(view), userSubstitutedMembers, context);
        }

        public List<TemplateViewCustomAction> GetViewCustomActions(ViewType type, DataAccessContext context)
        {
            var actions = new List<TemplateViewCustomAction>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT id, name, description FROM view_custom_action WHERE tenant_id = @tenant AND view_type = @type ORDER BY name", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "type", (int)type)))
            {
                while (reader.Read())
                    actions.Add(new TemplateViewCustomAction { Id = reader.GetGuid(0), Name = reader.GetString(1), Description = reader.IsDBNull(2) ? null : reader.GetString(2), ViewType = type });
            }
            return actions;
        }

        /// <summary>
        /// A view from a row that holds its XML in the column Template, its name, description and id
        /// (TemplateId).
        /// </summary>
        public static void ReadView(TemplateView templateView, IDataReader reader)
        {
            TemplateView stored = SerializationUtility.XmlToObject<TemplateView>(Convert.ToString(reader["Template"]));
            foreach (var property in typeof(TemplateView).GetProperties().Where(p => p.CanWrite))
                property.SetValue(templateView, property.GetValue(stored));
            templateView.Id = new Guid(Convert.ToString(reader["TemplateId"]));
            templateView.Name = Convert.ToString(reader["Name"]);
            templateView.Description = Convert.ToString(reader["Description"]);
        }

        /// <summary>
        /// The package and the packages the constraints add.
        /// </summary>
        internal static List<Guid> PackageList(PackageBase packageBase, IEnumerable<Guid> more)
        {
            var packages = new List<Guid>();
            if (packageBase != null && packageBase.Id != Guid.Empty)
                packages.Add(packageBase.Id);
            if (more != null)
                packages.AddRange(more.Where(p => !packages.Contains(p)));
            return packages;
        }
    }
}
