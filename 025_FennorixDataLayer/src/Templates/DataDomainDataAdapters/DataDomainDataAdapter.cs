using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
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
        /// <summary>
        /// Built anew on each use, so it carries the current TenantId.
        /// </summary>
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
            // Skip(1) drops the package itself, which GetPackageParents lists first.
            return Packages.GetPackageParents(package.Id, context).Skip(1).SelectMany(id => Packages.GetDataDomains(id, context)).ToList();
        }

        public bool GetDescriptionFromCache(DataDomain domain, string key, out string description, DataAccessContext context)
        {
            // Set before any return, so the out value is null on a miss. True with a null
            // description means the key is cached as null, which is not the same as false, meaning
            // not cached.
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
            // The base statement handles both cases through ON CONFLICT and does not read insert.
            // The flag is worked out for overrides, at the cost of one extra read.
            UpdateTemplateDataDomainCache(domain, key, description, !GetDescriptionFromCache(domain, key, out _, context), context);
        }

        /// <summary>
        /// Writes the cached description of the key: a new entry when insert is set, else the stored one.
        /// </summary>
        protected virtual void UpdateTemplateDataDomainCache(DataDomain domain, string key, string description, bool insert, DataAccessContext context)
        {
            // ON CONFLICT needs a unique constraint or index on (domain_id, cache_key). EXCLUDED
            // is the row this statement tried to insert.
            DataAccessHelper.ExecuteNonQuery("INSERT INTO data_domain_description_cache (domain_id, cache_key, description) VALUES (@domain, @key, @description) " +
                                             "ON CONFLICT (domain_id, cache_key) DO UPDATE SET description = EXCLUDED.description", context,
                DataAccessHelper.CreateParameter(context, "domain", domain.Id), DataAccessHelper.CreateParameter(context, "key", key),
                DataAccessHelper.CreateParameter(context, "description", description));
        }

        /// <summary>
        /// Whether the database refused a statement for a foreign key with no parent row.
        /// </summary>
        protected virtual bool IsFKViolation(System.Data.Common.DbException exc)
        {
            // Exceptions from other providers give false, since the null-conditional yields null.
            return (exc as Npgsql.PostgresException)?.SqlState == "23503";
        }

        /// <summary>
        /// The domains the query selects from a table of the Oracle schema's columns.
        /// </summary>
        protected List<DataDomain> GetDataDomains(string sql, DataAccessContext context)
        {
            var domains = new List<DataDomain>();
            using (var reader = DataAccessHelper.ExecuteReaderQuery(sql, context))
            {
                while (reader.Read())
                {
                    // A NULL ConstraintsXml becomes an empty element, so all three limits come out
                    // null.
                    var constraints = reader["ConstraintsXml"] is string xml ? XElement.Parse(xml) : new XElement("Constraints");
                    domains.Add(new DataDomain(new Guid(Convert.ToString(reader["Id"])))
                    {
                        Name = Convert.ToString(reader["Name"]),
                        Description = reader["Description"] as string,
                        DataTypeName = reader["DataType"] as string,
                        DomainType = reader["ControlType"] as string,
                        MinValue = (decimal?)constraints.Attribute("MinValue"),
                        MaxValue = (decimal?)constraints.Attribute("MaxValue"),
                        MaxLength = (int?)constraints.Attribute("MaxLength"),
                        RequiresDataDescription = Convert.ToInt32(reader["RequiresDataDescr"]) != 0,
                        DataSourceType = reader["DataSourceType"] as string,
                        Configuration = reader["ConfigurationXml"] as string,
                        DataSourceConfigurationXml = reader["DataSourceXml"] as string,
                        ContainerId = new Guid(Convert.ToString(reader["ContainerId"])),
                    });
                }
            }
            return domains;
        }

        /// <summary>
        /// The domain's value constraints as the Oracle schema's ConstraintsXml stores them.
        /// </summary>
        protected static string CreateConstraintsXml(DataDomain domain)
        {
            // XElement skips null content, so an unset limit writes no attribute and reads back as
            // null. MinValue 1.5 with MaxLength 10 gives <Constraints MinValue="1.5"
            // MaxLength="10" /> on one line.
            return new XElement("Constraints", domain.MinValue == null ? null : new XAttribute("MinValue", domain.MinValue), domain.MaxValue == null ? null : new XAttribute("MaxValue", domain.MaxValue),
                domain.MaxLength == null ? null : new XAttribute("MaxLength", domain.MaxLength)).ToString(SaveOptions.DisableFormatting);
        }

        public List<DataDomain> SearchByName(string name, List<Guid> packagesToSearch, DataAccessContext context)
        {
            var found = Packages.SearchItems("data_domain", name, packagesToSearch, context);
            // Each package found is read once, and only the domains the search hit are kept, in
            // package order.
            return found.Select(f => f.Item3).Distinct().SelectMany(id => Packages.GetDataDomains(id, context)).Where(d => found.Any(f => f.Item1 == d.Id)).ToList();
        }

        protected override void FillImplementation(DataDomain persistibleObject, DataAccessContext context)
        {
            object packageId = DataAccessHelper.ExecuteScalar("SELECT package_id FROM data_domain WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id));
            if (packageId == null)
                throw new Qframework.Common.Exceptions.ObjectNotFoundException("DataDomain " + persistibleObject.Id);
            var stored = Packages.GetDataDomains((Guid)packageId, context).First(d => d.Id == persistibleObject.Id);
            // Every public property with a setter is copied from the stored domain, ContainerId
            // too. A property added to DataDomain is therefore filled without change here.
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
