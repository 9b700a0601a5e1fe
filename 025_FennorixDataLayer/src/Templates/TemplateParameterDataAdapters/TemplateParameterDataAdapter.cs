using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer.Templates.PackageDataAdapters;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateParameterDataAdapters
{
    /// <summary>
    /// The parameters packages declare (template_parameter).
    /// </summary>
    public class TemplateParameterDataAdapter : GenericDataAdapter<TemplateParameter>, ITemplateParameterDataAdapter
    {
        private PackageDataAdapter Packages
        {
            get { return new PackageDataAdapter { TenantId = TenantId }; }
        }

        public List<TemplateParameter> GetTemplateParameters(PackageBase package, DataAccessContext context)
        {
            return Packages.GetParameters(package.Id, context);
        }

        /// <summary>
        /// The parameters of the packages above the given one.
        /// </summary>
        public List<TemplateParameter> GetParentsTemplateParameters(PackageBase package, DataAccessContext context)
        {
            // Skip(1) drops the first id that GetPackageParents returns. The parameters of the
            // remaining ids follow in the order returned.
            return Packages.GetPackageParents(package.Id, context).Skip(1).SelectMany(id => Packages.GetParameters(id, context)).ToList();
        }

        /// <summary>
        /// The tenant's parameters of that name, in any package.
        /// </summary>
        public List<TemplateParameter> GetByName(string parameterName, DataAccessContext context)
        {
            // SQL finds only the packages holding a parameter of that name. Their full parameter
            // lists are then read and filtered by name again in memory.
            return PackagesOf("name = @value", parameterName, context).SelectMany(id => Packages.GetParameters(id, context)).Where(p => p.Name == parameterName).ToList();
        }

        public List<TemplateParameter> SearchByName(string name, List<Guid> packagesToSearch, DataAccessContext context)
        {
            // A null name becomes empty, which matches every name both in LIKE and in IndexOf. A
            // null packagesToSearch searches all packages. An item must pass both the SQL lower()
            // match and the ordinal case-insensitive match.
            return PackagesOf("lower(name) LIKE '%' || lower(@value) || '%'", name ?? string.Empty, context).Where(id => packagesToSearch == null || packagesToSearch.Contains(id))
                .SelectMany(id => Packages.GetParameters(id, context)).Where(p => p.Name.IndexOf(name ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        public bool Exists(TemplateParameter parameter, DataAccessContext context)
        {
            // True when any package of the tenant holds a parameter row with this id.
            return PackagesOf("id = @value", parameter.Id, context).Count > 0;
        }

        protected override void FillImplementation(TemplateParameter persistibleObject, DataAccessContext context)
        {
            // FirstOrDefault leaves stored null when no package lists the id, which leads to
            // ObjectNotFoundException.
            var stored = PackagesOf("id = @value", persistibleObject.Id, context).SelectMany(id => Packages.GetParameters(id, context)).FirstOrDefault(p => p.Id == persistibleObject.Id);
            if (stored == null)
                throw new Qframework.Common.Exceptions.ObjectNotFoundException("TemplateParameter " + persistibleObject.Id);
            // Only these three values are copied from the stored parameter.
            persistibleObject.Name = stored.Name;
            persistibleObject.ParameterType = stored.ParameterType;
            persistibleObject.Value = stored.Value;
        }

        protected override void DropImplementation(TemplateParameter persistibleObject, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM template_parameter WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id));
        }

        private List<Guid> PackagesOf(string condition, object value, DataAccessContext context)
        {
            var packages = new List<Guid>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery("SELECT DISTINCT package_id FROM template_parameter WHERE tenant_id = @tenant AND " + condition, context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "value", value)))
            {
                while (reader.Read())
                    packages.Add(reader.GetGuid(0));
            }
            return packages;
        }
    }
}
