using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer.Templates;
using System;
using System.Collections.Generic;

namespace Fennorix.DataLayer.Templates.TemplatePatternDataAdapters
{
    /// <summary>
    /// Defines a data layer component interface for getting any Template.
    /// </summary>
    public interface ITemplatePatternDataAdapter
    {        
        /// <summary>
        /// Gets all Templates.
        /// </summary>
        List<TemplatePattern> GetAllTemplates(DataAccessContext context);

        /// <summary>
        /// Gets all Template versions.
        /// </summary>
        List<TemplatePattern> GetAllTemplateVersions(DataAccessContext context);

        /// <summary>
        /// Gets a Template by its pattern id.
        /// </summary>
        TemplatePattern Get(Guid patternId, DataAccessContext context);

    }
}
