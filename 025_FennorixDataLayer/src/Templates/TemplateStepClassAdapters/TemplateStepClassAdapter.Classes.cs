using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer.Templates.TemplateIntegrationClassAdapters;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Templates.TemplateStepClassAdapters
{
    /// <summary>
    /// The catalog's step and integration classes as entities. The catalog is not kept by
    /// package: a tenant's classes serve every package of the tenant.
    /// </summary>
    public partial class TemplateStepClassAdapter : ITemplateStepClassAdapter, ITemplateIntegrationClassAdapter
    {
        List<TemplateStepClass> ITemplateStepClassAdapter.GetStepClasses(DataAccessContext context)
        {
            // Only the columns the entity carries are copied; the row's flags, such as is_bpmn and
            // is_start, are dropped here.
            return GetStepClasses(context).ConvertAll(c => new TemplateStepClass { Id = c.TemplateStepClassId, Name = c.Name, AssemblyName = c.AssemblyName, DesignTypeName = c.DesignTypeName });
        }

        public virtual List<TemplateStepClass> GetTemplateStepClasses(PackageBase package, Guid tenantId, DataAccessContext context)
        {
            // A fresh adapter bound to the tenant given reads that tenant's classes plus the
            // installation's, whatever tenant this adapter holds. The package is not read.
            return ((ITemplateStepClassAdapter)new TemplateStepClassAdapter { TenantId = tenantId }).GetStepClasses(context);
        }

        public List<TemplateIntegrationClass> GetTemplateIntegrationClasses(PackageBase package, Guid tenantId, DataAccessContext context)
        {
            // The package is not read here either: the catalog is kept per tenant, not per
            // package.
            return new TemplateStepClassAdapter { TenantId = tenantId }.GetIntegrationClasses(context).ConvertAll(c => new TemplateIntegrationClass
            {
                Id = c.TemplateIntegrationClassId, FriendlyName = c.FriendlyName, AssemblyName = c.AssemblyName, DesignTypeName = c.DesignTypeName
            });
        }

        protected override void FillImplementation(TemplateStepClass entity, DataAccessContext context)
        {
            // Reads this adapter's whole catalog and matches on id. A class of another tenant, or
            // an unknown id, raises ObjectNotFoundException.
            TemplateStepClass stored = ((ITemplateStepClassAdapter)this).GetStepClasses(context).Find(c => c.Id == entity.Id) ?? throw new ObjectNotFoundException("TemplateStepClass " + entity.Id);
            entity.Name = stored.Name;
            entity.AssemblyName = stored.AssemblyName;
            entity.DesignTypeName = stored.DesignTypeName;
        }

        void IDataAdapter<TemplateIntegrationClass>.Fill(TemplateIntegrationClass entity, DataAccessContext context)
        {
            // The package argument is null because GetTemplateIntegrationClasses does not read it.
            TemplateIntegrationClass stored = GetTemplateIntegrationClasses(null, TenantId, context).Find(c => c.Id == entity.Id) ?? throw new ObjectNotFoundException("TemplateIntegrationClass " + entity.Id);
            entity.FriendlyName = stored.FriendlyName;
            entity.AssemblyName = stored.AssemblyName;
            entity.DesignTypeName = stored.DesignTypeName;
        }

        /// <summary>
        /// Removes a class of the tenant's own; the installation's stay.
        /// </summary>
        protected override void DropImplementation(TemplateStepClass entity, DataAccessContext context)
        {
            Drop("template_step_class", entity.Id, context);
        }

        void IDataAdapter<TemplateIntegrationClass>.Drop(TemplateIntegrationClass entity, DataAccessContext context)
        {
            Drop("template_integration_class", entity.Id, context);
        }

        private void Drop(string table, Guid id, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM " + table + " WHERE tenant_id = @tenant AND id = @id", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", id));
        }

        /// <summary>
        /// Fills the class from the reader's template_step_class row.
        /// </summary>
        protected void LoadTemplateStepClass(TemplateStepClass templateStepClass, System.Data.IDataReader reader)
        {
            templateStepClass.Id = (Guid)reader[Columns.TemplateStepClass_Id];
            templateStepClass.Name = (string)reader[Columns.TemplateStepClass_ClassName];
            templateStepClass.AssemblyName = (string)reader[Columns.TemplateStepClass_AssemblyName];
            // design_type_name may be NULL: "as string" turns DBNull into null, where a cast would
            // throw.
            templateStepClass.DesignTypeName = reader[Columns.TemplateStepClass_DesignTypeName] as string;
        }
    }
}
