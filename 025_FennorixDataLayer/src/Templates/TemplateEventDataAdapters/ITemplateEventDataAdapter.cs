using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateEventDataAdapters
{
    /// <summary>
    /// Defines the interface for template event data adapters
    /// </summary>
    public interface ITemplateEventDataAdapter : IDataAdapter<TemplateEventHandler>
    {
        /// <summary>
        /// Returns true if the provided event already exists in the database
        /// </summary>
        bool Exists(TemplateEventHandler eventHandler, DataAccessContext context);

        /// <summary>
        /// Returns the events associated with the specified package
        /// </summary>
        List<TemplateEventHandler> GetEvents(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Returns the events from the base packages
        /// </summary>
        List<TemplateEventHandler> GetParentsEvents(PackageBase packageBase, DataAccessContext context);

        /// <summary>
        /// Returns the events with the specified name found in the given packages; an empty package
        /// list gives nothing to search.
        /// </summary>
        List<TemplateEventHandler> SearchByName(string name, List<Guid> packagesToSearch, DataAccessContext context);
    }
}
