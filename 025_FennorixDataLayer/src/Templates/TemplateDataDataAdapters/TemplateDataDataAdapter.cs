using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer.Templates.PackageDataAdapters;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateDataDataAdapters
{
    /// <summary>
    /// The data items of packages, read through the package adapter's portable SQL.
    /// </summary>
    public partial class TemplateDataDataAdapter : GenericDataAdapter<TemplateData>, ITemplateDataDataAdapter
    {
        /// <summary>
        /// A new package adapter is built on every access and carries this adapter's tenant, so a
        /// tenant set later is still used.
        /// </summary>
        private PackageDataAdapter Packages
        {
            get { return new PackageDataAdapter { TenantId = TenantId }; }
        }

        public List<TemplateData> GetData(Package package, DataAccessContext context)
        {
            return Packages.GetData(package.Id, context);
        }

        /// <summary>
        /// The data of the packages above the given one.
        /// </summary>
        public List<TemplateData> GetParentsData(Package package, DataAccessContext context)
        {
            // Skip(1) drops the first id that GetPackageParents returns. The data of every
            // remaining id is concatenated in the order the ids are returned.
            return Packages.GetPackageParents(package.Id, context).Skip(1).SelectMany(id => Packages.GetData(id, context)).ToList();
        }

        public bool Exists(TemplateData templateData, DataAccessContext context)
        {
            return DataAccessHelper.ExecuteScalar("SELECT 1 FROM template_data WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", templateData.Id)) != null;
        }

        public List<TemplateData> SearchByName(string name, List<Guid> packagesToSearch, DataAccessContext context)
        {
            var found = Packages.SearchItems("template_data", name, packagesToSearch, context);
            // Item3 is a package id and Item1 an item id. Distinct reads each matching package
            // once, and the filter keeps only the items whose id the search matched.
            return found.Select(f => f.Item3).Distinct().SelectMany(id => Packages.GetData(id, context)).Where(d => found.Any(f => f.Item1 == d.Id)).ToList();
        }

        protected override void FillImplementation(TemplateData persistibleObject, DataAccessContext context)
        {
            object packageId = DataAccessHelper.ExecuteScalar("SELECT package_id FROM template_data WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id));
            // stored is null only when no template_data row holds this id. First throws if the
            // package's data lacks the id.
            var stored = packageId == null ? null : Packages.GetData((Guid)packageId, context).First(d => d.Id == persistibleObject.Id);
            if (stored == null)
                throw new Qframework.Common.Exceptions.ObjectNotFoundException("TemplateData " + persistibleObject.Id);
            // Every writable public property is copied from the stored item, Id included, so new
            // settable properties are filled without a change here.
            foreach (var property in typeof(TemplateData).GetProperties().Where(p => p.CanWrite))
                property.SetValue(persistibleObject, property.GetValue(stored));
        }

        protected override void DropImplementation(TemplateData persistibleObject, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM template_data WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id));
        }
    }
}
