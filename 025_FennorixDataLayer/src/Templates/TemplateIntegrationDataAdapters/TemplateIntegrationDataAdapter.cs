using System.Collections.Generic;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateIntegrationDataAdapters
{
    public class TemplateIntegrationDataAdapter : PackageItemDataAdapter<TemplateIntegration>, ITemplateIntegrationDataAdapter
    {
        /// <summary>
        /// The package's integrations; fillAll changes nothing, as each row holds the whole integration.
        /// </summary>
        public List<TemplateIntegration> GetIntegrations(PackageBase package, bool fillAll, DataAccessContext context)
        {
            return GetItems(package.Id, context);
        }

        public virtual List<TemplateIntegration> GetParentsIntegrations(PackageBase package, DataAccessContext context)
        {
            return GetParentsItems(package, context);
        }
    }
}
