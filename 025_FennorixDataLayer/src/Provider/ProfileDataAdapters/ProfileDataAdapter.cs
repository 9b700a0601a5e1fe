using System;
using System.Collections.Generic;
using Fennorix.DataLayer.Organization;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Provider.ProfileDataAdapters
{
    /// <summary>
    /// The profile properties of a tenant's users in portable SQL.
    /// </summary>
    public class ProfileDataAdapter
    {
        public Guid TenantId { get; set; }

        public virtual Dictionary<string, string> GetProperties(Guid userId, DataAccessContext context)
        {
            var properties = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> property in OrganizationSql.Read("SELECT property, value FROM user_profile WHERE tenant_id = @tenant AND user_id = @user",
                reader => new KeyValuePair<string, string>(reader.GetString(0), OrganizationSql.String(reader, 1)), context, "tenant", TenantId, "user", userId))
                properties[property.Key] = property.Value;
            return properties;
        }

        public virtual void SetProperty(Guid userId, string property, string value, DataAccessContext context)
        {
            OrganizationSql.Execute("DELETE FROM user_profile WHERE tenant_id = @tenant AND user_id = @user AND property = @property", context,
                "tenant", TenantId, "user", userId, "property", property);
            OrganizationSql.Execute("INSERT INTO user_profile (tenant_id, user_id, property, value) VALUES (@tenant, @user, @property, @value)", context,
                "tenant", TenantId, "user", userId, "property", property, "value", value);
        }
    }
}
