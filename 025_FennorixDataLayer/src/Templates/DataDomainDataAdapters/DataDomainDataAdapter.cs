using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer.Templates.PackageDataAdapters;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.DataDomainDataAdapters
{
    /// <summary>
    /// The data domains of packages and the descriptions their data sources gave, in portable SQL.
    /// </summary>
    public class DataDomainDataAdapter : GenericDataAdapter<DataDomain>, IDataDomainDataAdapter
    {
        private PackageDataAdapter Packages
        {
            get { return new PackageDataAdapter { TenantId = TenantId }; }
        }

        public bool Exists(DataDomain domain, DataAccessContext context)
        {
            return DataAccessHelper.ExecuteScalar("SELECT 1 FROM data_domain WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", domain.Id)) != null;
        }

        public List<DataDomain> GetDataDomains(PackageBase package, DataAccessContext context)
        {
            return Packages.GetDataDomains(package.Id, context);
        }

        /// <summary>
        /// The domains of the packages above the given one.
        /// </summary>
        public virtual List<DataDomain> GetParentsDataDomains(PackageBase package, DataAccessContext context)
        {
            return Packages.GetPackageParents(package.Id, context).Skip(1).SelectMany(id => Packages.GetDataDomains(id, context)).ToList();
        }

        public bool GetDescriptionFromCache(DataDomain domain, string key, out string description, DataAccessContext context)
        {
            description = null;
            using (var reader = DataAccessHelper.ExecuteReaderQuery("SELECT description FROM data_domain_description_cache WHERE domain_id = @domain AND cache_key = @key", context,
                DataAccessHelper.CreateParameter(context, "domain", domain.Id), DataAccessHelper.CreateParameter(context, "key", key)))
            {
                if (!reader.Read())
                    return false;
                description = reader.IsDBNull(0) ? null : reader.GetString(0);
                return true;
            }
        }

        public void SetDescriptionInCache(DataDomain domain, string key, string description, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("INSERT INTO data_domain_description_cache (domain_id, cache_key, description) VALUES (@domain, @key, @description) " +
                                             "ON CONFLICT (domain_id, cache_key) DO UPDATE SET description = EXCLUDED.description", context,
                DataAccessHelper.CreateParameter(context, "domain", domain.Id), DataAccessHelper.CreateParameter(context, "key", key),
                DataAccessHelper.CreateParameter(context, "description", description));
        }

        public List<DataDomain> SearchByName(string name, List<Guid> packagesToSearch, DataAccessContext context)
        {
            var found = Packages.SearchItems("data_domain", name, packagesToSearch, context);
            return found.Select(f => f.Item3).Distinct().SelectMany(id => Packages.GetDataDomains(id, context)).Where(d => found.Any(f => f.Item1 == d.Id)).ToList();
        }

        protected override void FillImplementation(DataDomain persistibleObject, DataAccessContext context)
        {
            object packageId = DataAccessHelper.ExecuteScalar("SELECT package_id FROM data_domain WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id));
            if (packageId == null)
                throw new Qframework.Common.Exceptions.ObjectNotFoundException("DataDomain " + persistibleObject.Id);
            var stored = Packages.GetDataDomains((Guid)packageId, context).First(d => d.Id == persistibleObject.Id);
            foreach (var property in typeof(DataDomain).GetProperties().Where(p => p.CanWrite))
                property.SetValue(persistibleObject, property.GetValue(stored));
        }

        protected override void DropImplementation(DataDomain persistibleObject, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM data_domain WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id));
        }
    }
}
