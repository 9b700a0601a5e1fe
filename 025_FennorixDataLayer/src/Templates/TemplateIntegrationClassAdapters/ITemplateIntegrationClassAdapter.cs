using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Qframework.Common.DataLayer;
using System;
using System.Collections.Generic;

namespace Fennorix.DataLayer.Templates.TemplateIntegrationClassAdapters
{
    /// <summary>
    /// Defines the interface for Template Integration class data adapters
    /// </summary>
    public interface ITemplateIntegrationClassAdapter : IDataAdapter<TemplateIntegrationClass>
    {        
        /// <summary>
        /// Returns a list with all of the integration classes for the given package and tenant
        /// </summary>
        List<TemplateIntegrationClass> GetTemplateIntegrationClasses(PackageBase package, Guid tenantId, DataAccessContext context);         
    }
}
