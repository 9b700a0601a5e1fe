using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateDataDataAdapters
{
    /// <summary>
    /// Defines the interface for template data data adapters
    /// </summary>
    public interface ITemplateDataDataAdapter : IDataAdapter<TemplateData>
    {
        /// <summary>
        /// Return the template data associated with the specified package
        /// </summary>
        List<TemplateData> GetData(Package package, DataAccessContext context);

        /// <summary>
        /// Returns the the template data associated with the specified package's parents
        /// </summary>
        List<TemplateData> GetParentsData(Package package, DataAccessContext context);

        /// <summary>
        /// Returns true if the provided Data already exists in the database
        /// </summary>
        bool Exists(TemplateData templateData, DataAccessContext context);


        /// <summary>
        /// Returns the data associated with the specified packages with the specified name
        /// </summary>
        List<TemplateData> SearchByName(string name, List<Guid> packagesToSearch, DataAccessContext context);
    }
}
