using System.Collections.Generic;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateEventDataAdapters
{
    /// <summary>
    /// Event handlers are read through the package-item base; this class only adds the lookups by
    /// package.
    /// </summary>
    public class TemplateEventDataAdapter : PackageItemDataAdapter<TemplateEventHandler>, ITemplateEventDataAdapter
    {
        public List<TemplateEventHandler> GetEvents(PackageBase packageBase, DataAccessContext context)
        {
            return GetItems(packageBase.Id, context);
        }

        public List<TemplateEventHandler> GetParentsEvents(PackageBase packageBase, DataAccessContext context)
        {
            return GetParentsItems(packageBase, context);
        }
    }
}
