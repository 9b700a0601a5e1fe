using System;
using Fennorix.DataLayer.Templates.PackageDataAdapters;
using Fennorix.DataLayer.Templates.TemplateDataAdapters;
using Fennorix.DataLayer.Templates.TemplatePatternDataAdapters;
using Fennorix.DataLayer.Templates.TemplateVersionDataAdapters;

namespace Fennorix.DataLayer
{
    /// <summary>
    /// The adapters of the packages area: the package tree, templates, versions and their items.
    /// </summary>
    public partial class DataAdapterFactory
    {
        public PackageDataAdapter GetPackageDataAdapter(Guid tenantId)
        {
            return new PackageDataAdapter { TenantId = tenantId };
        }

        public TemplateDataAdapter GetTemplateDataAdapter(Guid tenantId)
        {
            return new TemplateDataAdapter { TenantId = tenantId };
        }

        public TemplateVersionDataAdapter GetTemplateVersionDataAdapter(Guid tenantId)
        {
            return new TemplateVersionDataAdapter { TenantId = tenantId };
        }
    
        public ITemplatePatternDataAdapter GetTemplatePatternDataAdapter()
        {
            return new TemplatePatternDataAdapter();
        }
    }
}
