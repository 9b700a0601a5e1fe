/*
 * Stores a tenant's security providers in the security_provider table, and every statement filters
 * on TenantId. Reads share one column list, ProviderColumns, and one mapper, ReadProvider, which
 * turns those columns into properties by position. FillImplementation and FillForFqdnOrNetBiosName
 * copy a row that was read onto the caller's object. Save tries an update first and calls Create
 * when no row matched. ToggleIsDefault clears the flag on every provider before it sets one, so
 * setting a default leaves only that provider flagged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer.Organization;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Security.SecurityProviderDataAdapters
{
    /// <summary>
    /// A tenant's security providers in portable SQL.
    /// </summary>
    public class SecurityProviderDataAdapter : GenericDataAdapter<SecurityProvider>, ISecurityProviderDataAdapter
    {
        /// <summary>
        /// The column order must match the indexes 0 to 9 in ReadProvider. The text ends inside the
        /// WHERE clause, so callers append " AND ..." or " ORDER BY ..." to it.
        /// </summary>
        private const string ProviderColumns = "SELECT id, name, directory_type, enabled, fqdn, netbios_name, additional_info, client_id, authority_audience, directory_id FROM security_provider WHERE tenant_id = @tenant";

        protected override void FillImplementation(SecurityProvider persistibleObject, DataAccessContext context)
        {
            // List.Find with an always-true predicate returns the first provider read, or null
            // when the list is empty.
            SecurityProvider provider = OrganizationSql.Read(ProviderColumns + " AND id = @id", ReadProvider, context, "tenant", TenantId, "id", persistibleObject.Id).Find(p => true);
            if (provider == null)
                throw new ObjectNotFoundException(persistibleObject.Id.ToString());
            // Only the read fields are copied onto the caller's object, which keeps its Id. A new
            // column has to be added to ProviderColumns, ReadProvider and this list.
            persistibleObject.Name = provider.Name;
            persistibleObject.DirectoryType = provider.DirectoryType;
            persistibleObject.Enabled = provider.Enabled;
            persistibleObject.Fqdn = provider.Fqdn;
            persistibleObject.NetBiosName = provider.NetBiosName;
            persistibleObject.AdditionalInfo = provider.AdditionalInfo;
            persistibleObject.ClientId = provider.ClientId;
            persistibleObject.AuthorityAudience = provider.AuthorityAudience;
            persistibleObject.DirectoryId = provider.DirectoryId;
        }

        protected override void DropImplementation(SecurityProvider persistibleObject, DataAccessContext context)
        {
            OrganizationSql.Execute("DELETE FROM security_provider WHERE tenant_id = @tenant AND id = @id", context, "tenant", TenantId, "id", persistibleObject.Id);
        }

        public virtual List<SecurityProvider> GetProviders(DataAccessContext context)
        {
            return OrganizationSql.Read(ProviderColumns + " ORDER BY name", ReadProvider, context, "tenant", TenantId);
        }

        public virtual bool Exists(SecurityProvider provider, DataAccessContext context)
        {
            return OrganizationSql.Scalar("SELECT 1 FROM security_provider WHERE tenant_id = @tenant AND id = @id", context, "tenant", TenantId, "id", provider.Id) != null;
        }

        /// <summary>
        /// The default provider's id, or empty when none is the default.
        /// </summary>
        public virtual Guid GetDefaultSecurityProviderId(DataAccessContext context)
        {
            // The is_default column is used directly as a boolean condition.
            object id = OrganizationSql.Scalar("SELECT id FROM security_provider WHERE tenant_id = @tenant AND is_default", context, "tenant", TenantId);
            // A null result means no default provider. Otherwise the value must come back as a
            // Guid for this cast to work.
            return id == null ? Guid.Empty : (Guid)id;
        }

        /// <summary>
        /// Fills the provider whose FQDN or NetBIOS name is the provider's; false when there is none.
        /// </summary>
        public virtual bool FillForFqdnOrNetBiosName(SecurityProvider provider, DataAccessContext context)
        {
            // The match is case-insensitive on either name, so a stored fqdn of "corp.local"
            // matches a provider Fqdn of "CORP.LOCAL". Null names are sent as empty strings. When
            // several rows match, the first one read wins.
            SecurityProvider found = OrganizationSql.Read(ProviderColumns + " AND (lower(fqdn) = lower(@fqdn) OR lower(netbios_name) = lower(@netbios))", ReadProvider, context,
                "tenant", TenantId, "fqdn", provider.Fqdn ?? string.Empty, "netbios", provider.NetBiosName ?? string.Empty).Find(p => true);
            if (found == null)
                return false;
            provider.Id = found.Id;
            // Setting Id and then calling FillImplementation reads the row a second time. It also
            // overwrites the provider's Fqdn and NetBiosName with the stored values.
            FillImplementation(provider, context);
            return true;
        }

        public virtual bool ExistsOAuthProvider(Guid providerId, DataAccessContext context)
        {
            return ProviderIsOfServiceType(providerId, DirectoryServicesType.OAuth, context);
        }

        /// <summary>
        /// Whether another provider has the provider's FQDN and NetBIOS name.
        /// </summary>
        public virtual bool ExistsProviderWithSameFQDNAndNetbiosName(SecurityProvider provider, DataAccessContext context)
        {
            // "id <> @id" leaves out the provider itself, so checking one that is already saved
            // does not match its own row. coalesce lets a NULL column equal empty input: a NULL
            // fqdn with netbios_name 'corp' matches Fqdn null and NetBiosName "CORP". Both names
            // must match.
            return OrganizationSql.Scalar("SELECT 1 FROM security_provider WHERE tenant_id = @tenant AND id <> @id AND lower(coalesce(fqdn, '')) = lower(@fqdn) " +
                                          "AND lower(coalesce(netbios_name, '')) = lower(@netbios)", context,
                "tenant", TenantId, "id", provider.Id, "fqdn", provider.Fqdn ?? string.Empty, "netbios", provider.NetBiosName ?? string.Empty) != null;
        }

        /// <summary>
        /// Makes the provider the only default one, or takes the default from it.
        /// </summary>
        public virtual void ToggleIsDefault(bool toggle, Guid securityProviderId, DataAccessContext context)
        {
            // The flag is cleared on all rows before the target is set. In the reverse order the
            // new default would be cleared again. With toggle false, only the given provider loses
            // its flag.
            if (toggle)
                OrganizationSql.Execute("UPDATE security_provider SET is_default = false WHERE tenant_id = @tenant", context, "tenant", TenantId);
            OrganizationSql.Execute("UPDATE security_provider SET is_default = @toggle WHERE tenant_id = @tenant AND id = @id", context,
                "toggle", toggle, "tenant", TenantId, "id", securityProviderId);
        }

        public virtual bool ProviderIsOfServiceType(Guid providerId, DirectoryServicesType serviceType, DataAccessContext context)
        {
            // directory_type holds the enum's name as text, so DirectoryServicesType.OAuth is
            // compared with the string "OAuth".
            return OrganizationSql.Scalar("SELECT 1 FROM security_provider WHERE tenant_id = @tenant AND id = @id AND directory_type = @type", context,
                "tenant", TenantId, "id", providerId, "type", serviceType.ToString()) != null;
        }

        /// <summary>
        /// Stores the provider, creating it when the tenant has none of its id.
        /// </summary>
        public virtual void Save(SecurityProvider provider, DataAccessContext context)
        {
            // Execute's result is used as the number of rows updated. Zero means the tenant has no
            // row with this id, so the provider is inserted instead.
            if (OrganizationSql.Execute("UPDATE security_provider SET name = @name, directory_type = @type, enabled = @enabled, fqdn = @fqdn, netbios_name = @netbios, " +
                                        "additional_info = @info, client_id = @client, authority_audience = @audience, directory_id = @directory WHERE tenant_id = @tenant AND id = @id", context, "id", provider.Id,
                    "tenant", TenantId, "name", provider.Name, "type", provider.DirectoryType, "enabled", provider.Enabled, "fqdn", provider.Fqdn, "netbios", provider.NetBiosName,
                    "info", provider.AdditionalInfo, "client", provider.ClientId, "audience", provider.AuthorityAudience, "directory", provider.DirectoryId) == 0)
                Create(provider, context);
        }

        public virtual void Create(SecurityProvider provider, DataAccessContext context)
        {
            OrganizationSql.Execute("INSERT INTO security_provider (id, tenant_id, name, directory_type, enabled, fqdn, netbios_name, additional_info, client_id, authority_audience, directory_id) " +
                                    "VALUES (@id, @tenant, @name, @type, @enabled, @fqdn, @netbios, @info, @client, @audience, @directory)", context,
                "id", provider.Id, "tenant", TenantId, "name", provider.Name, "type", provider.DirectoryType, "enabled", provider.Enabled,
                "fqdn", provider.Fqdn, "netbios", provider.NetBiosName, "info", provider.AdditionalInfo, "client", provider.ClientId,
                "audience", provider.AuthorityAudience, "directory", provider.DirectoryId);
        }

        private static SecurityProvider ReadProvider(IDataReader reader)
        {
            // Columns 0 to 3 are read without a null check, so they must not be NULL. The text
            // columns go through OrganizationSql.String, and the two Guid columns become null when
            // they are NULL.
            return new SecurityProvider
            {
                Id = reader.GetGuid(0),
                Name = reader.GetString(1),
                DirectoryType = reader.GetString(2),
                Enabled = reader.GetBoolean(3),
                Fqdn = OrganizationSql.String(reader, 4),
                NetBiosName = OrganizationSql.String(reader, 5),
                AdditionalInfo = OrganizationSql.String(reader, 6),
                ClientId = reader.IsDBNull(7) ? (Guid?)null : reader.GetGuid(7),
                AuthorityAudience = OrganizationSql.String(reader, 8),
                DirectoryId = reader.IsDBNull(9) ? (Guid?)null : reader.GetGuid(9)
            };
        }
    }
}
