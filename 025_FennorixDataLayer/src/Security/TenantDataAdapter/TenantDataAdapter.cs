using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Multitenancy;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Security.TenantDataAdapter
{
    /// <summary>
    /// The installation's tenants in portable SQL.
    /// </summary>
    public partial class TenantDataAdapter : GenericDataAdapter<Tenant>
    {
        /// <summary>
        /// Read takes columns by position, so this column list and Read must change together.
        /// </summary>
        private const string TenantColumns = "SELECT id, name, url_domain, language, is_default, is_active FROM tenant";

        protected override void FillImplementation(Tenant persistibleObject, DataAccessContext context)
        {
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(TenantColumns + " WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id)))
            {
                // With no matching row, the object is left unchanged.
                if (reader.Read())
                    Read(persistibleObject, reader);
            }
        }

        protected override void DropImplementation(Tenant persistibleObject, DataAccessContext context)
        {
            // Dropping only deactivates the tenant, and the row stays.
            DataAccessHelper.ExecuteNonQuery("UPDATE tenant SET is_active = false WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id));
        }

        /// <summary>
        /// The domain the tenant's URLs hold (the {0} of the public application URL).
        /// </summary>
        public virtual List<Tenant> GetTenants(DataAccessContext context)
        {
            // All tenants, active or not, ordered by name.
            var tenants = new List<Tenant>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(TenantColumns + " ORDER BY name", context))
            {
                while (reader.Read())
                {
                    var tenant = new Tenant();
                    Read(tenant, reader);
                    tenants.Add(tenant);
                }
            }
            return tenants;
        }

        private static void Read(Tenant tenant, IDataReader reader)
        {
            tenant.Id = reader.GetGuid(0);
            tenant.Name = reader.GetString(1);
            // url_domain and language may be NULL. name and both flags are read as never NULL.
            tenant.UrlDomain = reader.IsDBNull(2) ? null : reader.GetString(2);
            tenant.Language = reader.IsDBNull(3) ? null : reader.GetString(3);
            tenant.IsDefault = reader.GetBoolean(4);
            tenant.IsActive = reader.GetBoolean(5);
        }
    }
}
