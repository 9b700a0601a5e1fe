using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer.Organization;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Security.SecurityProviderDataAdapters
{
    /// <summary>
    /// A tenant's security providers in portable SQL.
    /// </summary>
    public class SecurityProviderDataAdapter : GenericDataAdapter<SecurityProvider>
    {
        private const string ProviderColumns = "SELECT id, name, directory_type, enabled, fqdn, netbios_name, additional_info FROM security_provider WHERE tenant_id = @tenant";

        protected override void FillImplementation(SecurityProvider persistibleObject, DataAccessContext context)
        {
            SecurityProvider provider = OrganizationSql.Read(ProviderColumns + " AND id = @id", ReadProvider, context, "tenant", TenantId, "id", persistibleObject.Id).Find(p => true);
            if (provider == null)
                throw new ObjectNotFoundException(persistibleObject.Id.ToString());
            persistibleObject.Name = provider.Name;
            persistibleObject.DirectoryType = provider.DirectoryType;
            persistibleObject.Enabled = provider.Enabled;
            persistibleObject.Fqdn = provider.Fqdn;
            persistibleObject.NetBiosName = provider.NetBiosName;
            persistibleObject.AdditionalInfo = provider.AdditionalInfo;
        }

        protected override void DropImplementation(SecurityProvider persistibleObject, DataAccessContext context)
        {
            OrganizationSql.Execute("DELETE FROM security_provider WHERE tenant_id = @tenant AND id = @id", context, "tenant", TenantId, "id", persistibleObject.Id);
        }

        public virtual List<SecurityProvider> GetSecurityProviders(DataAccessContext context)
        {
            return OrganizationSql.Read(ProviderColumns + " ORDER BY name", ReadProvider, context, "tenant", TenantId);
        }

        public virtual void Create(SecurityProvider provider, DataAccessContext context)
        {
            OrganizationSql.Execute("INSERT INTO security_provider (id, tenant_id, name, directory_type, enabled, fqdn, netbios_name, additional_info) " +
                                    "VALUES (@id, @tenant, @name, @type, @enabled, @fqdn, @netbios, @info)", context,
                "id", provider.Id, "tenant", TenantId, "name", provider.Name, "type", provider.DirectoryType, "enabled", provider.Enabled,
                "fqdn", provider.Fqdn, "netbios", provider.NetBiosName, "info", provider.AdditionalInfo);
        }

        private static SecurityProvider ReadProvider(IDataReader reader)
        {
            return new SecurityProvider
            {
                Id = reader.GetGuid(0),
                Name = reader.GetString(1),
                DirectoryType = reader.GetString(2),
                Enabled = reader.GetBoolean(3),
                Fqdn = OrganizationSql.String(reader, 4),
                NetBiosName = OrganizationSql.String(reader, 5),
                AdditionalInfo = OrganizationSql.String(reader, 6)
            };
        }
    }
}
