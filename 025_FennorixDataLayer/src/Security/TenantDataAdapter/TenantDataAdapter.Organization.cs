using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Multitenancy;
using Fennorix.Common;
using Fennorix.DataLayer.Organization;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Security.TenantDataAdapter
{
    /// <summary>
    /// The tenants as the system administration reads and stores them, and the data a new tenant
    /// starts with.
    /// </summary>
    public partial class TenantDataAdapter : ITenantDataAdapter
    {
        /// <summary>
        /// Each lookup reads every tenant and filters in memory. An unknown id gives null.
        /// </summary>
        public virtual Tenant GetTenantById(Guid tenantId, DataAccessContext context)
        {
            return GetTenants(context).FirstOrDefault(tenant => tenant.Id == tenantId);
        }

        public virtual string GetTenantNameById(Guid tenantId, DataAccessContext context)
        {
            return GetTenantById(tenantId, context)?.Name;
        }

        public virtual string GetTenantUrlDomainById(Guid tenantId, DataAccessContext context)
        {
            return GetTenantById(tenantId, context)?.UrlDomain;
        }

        /// <summary>
        /// The language of the tenant's culture (en-US gives EN); English when it has none.
        /// </summary>
        public virtual SupportedTenantLanguages GetTenantLanguageById(Guid tenantId, DataAccessContext context)
        {
            string language = GetTenantById(tenantId, context)?.Language;
            SupportedTenantLanguages result;
            // The first two letters are parsed ignoring case, so "de-DE" gives "de". Null, empty
            // or unmatched values fall back to EN.
            return Enum.TryParse(string.IsNullOrEmpty(language) ? null : language.Substring(0, 2), true, out result) ? result : SupportedTenantLanguages.EN;
        }

        /// <summary>
        /// Another tenant with the same name or URL domain, or null.
        /// </summary>
        public virtual Tenant GetTenantWithSameUniqueValues(string name, string urlDomain, Guid tenantId, DataAccessContext context)
        {
            // The tenant's own id is excluded, so an update does not clash with itself. Names are
            // always compared, ignoring case. Domains are compared only when one is given, so
            // tenants without a domain never match on it.
            return GetTenants(context).FirstOrDefault(tenant => tenant.Id != tenantId && (string.Equals(tenant.Name, name, StringComparison.OrdinalIgnoreCase)
                || (!string.IsNullOrEmpty(urlDomain) && string.Equals(tenant.UrlDomain, urlDomain, StringComparison.OrdinalIgnoreCase))));
        }

        public virtual Guid CreateTenant(Tenant tenant, DataAccessContext context)
        {
            // An id set by the caller is kept. Otherwise a new one is assigned on the object and
            // returned.
            if (tenant.Id == Guid.Empty)
                tenant.Id = Guid.NewGuid();
            OrganizationSql.Execute("INSERT INTO tenant (id, name, url_domain, language, is_default, is_active) VALUES (@id, @name, @domain, @language, @default, @active)", context,
                "id", tenant.Id, "name", tenant.Name, "domain", tenant.UrlDomain, "language", tenant.Language, "default", tenant.IsDefault, "active", tenant.IsActive);
            return tenant.Id;
        }

        public virtual void UpdateTenant(Tenant tenant, DataAccessContext context)
        {
            OrganizationSql.Execute("UPDATE tenant SET name = @name, url_domain = @domain, language = @language, is_default = @default, is_active = @active WHERE id = @id", context,
                "id", tenant.Id, "name", tenant.Name, "domain", tenant.UrlDomain, "language", tenant.Language, "default", tenant.IsDefault, "active", tenant.IsActive);
        }

        /// <summary>
        /// The new tenant's organization (its root node), its administrator in the root node, and the
        /// administrators' system role holding him, with every operation of the tools and on the tree.
        /// </summary>
        public virtual void CreateNewTenantData(NewTenantInfo tenantInfo, DataAccessContext context)
        {
            // The root node takes the shared RootNodeId rather than a new Guid, so every tenant
            // created here has a root with that id.
            Guid tenant = tenantInfo.TenantId, root = OrganizationNodeRequest.RootNodeId, admin = Guid.NewGuid(), role = Guid.NewGuid();
            // Rows are inserted after the rows they refer to: node, then user in it, then role,
            // then its member and operations.
            OrganizationSql.Execute("INSERT INTO organization_node (id, tenant_id, name) VALUES (@root, @tenant, @name)", context, "root", root, "tenant", tenant, "name", tenantInfo.OrganizationName);
            OrganizationSql.Execute("INSERT INTO app_user (id, tenant_id, login_name, name, email, node_id) VALUES (@id, @tenant, @login, @name, @email, @root)", context,
                "id", admin, "tenant", tenant, "login", tenantInfo.AdminLoginName, "name", tenantInfo.AdminUserName, "email", tenantInfo.AdminEmail, "root", root);
            OrganizationSql.Execute("INSERT INTO security_role (id, tenant_id, name, is_system) VALUES (@id, @tenant, 'Administrators', true)", context, "id", role, "tenant", tenant);
            OrganizationSql.Execute("INSERT INTO security_role_member (role_id, user_id) VALUES (@role, @admin)", context, "role", role, "admin", admin);
            // Grants the new role every distinct tool/operation pair any role in the table already
            // holds. With an empty table it gets none.
            OrganizationSql.Execute("INSERT INTO security_role_tool_operation (role_id, tool_name, operation) SELECT DISTINCT @role, tool_name, operation " +
                                    "FROM security_role_tool_operation", context, "role", role);
            foreach (OrganizationNodeOperation operation in new[] { OrganizationNodeOperation.Read, OrganizationNodeOperation.Create, OrganizationNodeOperation.Update,
                         OrganizationNodeOperation.Delete, OrganizationNodeOperation.Statistics, OrganizationNodeOperation.Assign, OrganizationNodeOperation.ManageSecurity })
                OrganizationSql.Execute("INSERT INTO security_role_node_operation (role_id, node_id, operation) VALUES (@role, @root, @operation)", context,
                    "role", role, "root", root, "operation", operation.ToString());
        }

        public virtual void SetIsActiveTenant(Guid tenantId, bool isActive, DataAccessContext context)
        {
            OrganizationSql.Execute("UPDATE tenant SET is_active = @active WHERE id = @id", context, "active", isActive, "id", tenantId);
        }

        public virtual List<Tenant> GetActiveTenants(DataAccessContext context)
        {
            return GetTenants(context).Where(tenant => tenant.IsActive).ToList();
        }

        /// <summary>
        /// Deletes the tenant; the database refuses it while data of the tenant refers to it.
        /// </summary>
        public virtual void DeleteTenant(Guid tenantId, DataAccessContext context)
        {
            OrganizationSql.Execute("DELETE FROM tenant WHERE id = @id", context, "id", tenantId);
        }

        public virtual bool DoesTenantExistAndIsActive(Guid tenantId, DataAccessContext context)
        {
            // An unknown tenant yields null, which compares unequal to true and so gives false.
            return GetTenantById(tenantId, context)?.IsActive == true;
        }
    }
}
