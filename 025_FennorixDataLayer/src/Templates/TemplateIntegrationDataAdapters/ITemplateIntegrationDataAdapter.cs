using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateIntegrationDataAdapters
{
    /// <summary>
    /// Defines the interface for template integration data adapters
    /// </summary>
    public interface ITemplateIntegrationDataAdapter : IDataAdapter<TemplateIntegration>
    {
        /// <summary>
        /// Returns the integrations associated with the specified package
        /// </summary>
        List<TemplateIntegration> GetIntegrations(PackageBase package, bool fillAll, DataAccessContext context);

        /// <summary>
        /// Returns the integrations from the base packages
        /// </summary>
        List<TemplateIntegration> GetParentsIntegrations(PackageBase package, DataAccessContext context);

        /// <summary>
        /// Returns the integrations with the specified name found in the given packages; only the
        /// listed package ids are searched.
        /// </summary>
        List<TemplateIntegration> SearchByName(string name, List<Guid> packagesToSearch, DataAccessContext context);
    }
}
