/*
 * Declares the data-access contract for template parameters: reading them for a package or its
 * parents, looking them up by name, searching within given packages and checking whether one
 * already exists. Every declared method takes a DataAccessContext.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateParameterDataAdapters
{
    public interface ITemplateParameterDataAdapter : IDataAdapter<TemplateParameter>
    {
        List<TemplateParameter> GetTemplateParameters(PackageBase package, DataAccessContext context);

        List<TemplateParameter> GetParentsTemplateParameters(PackageBase package, DataAccessContext context);

        /// <summary>
        /// Unlike SearchByName, this lookup takes no list of packages to limit it.
        /// </summary>
        List<TemplateParameter> GetByName(string parameterName, DataAccessContext context);

        List<TemplateParameter> SearchByName(string name, List<Guid> packagesToSearch, DataAccessContext context);

        /// <summary>
        /// Returns true if the provided Parameter already exists in the database
        /// </summary>
        bool Exists(TemplateParameter parameter, DataAccessContext context);
    }
}
