using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.DataDomainDataAdapters
{
    /// <summary>
    /// Defines the interface for data domain data adapters
    /// </summary>
    public interface IDataDomainDataAdapter : IDataAdapter<DataDomain>
    {
        /// <summary>
        /// Returns true if the provided data domain already exists in the database
        /// </summary>
        bool Exists(DataDomain domain, DataAccessContext context);

        /// <summary>
        /// Returns the data domains associated with the specified package
        /// </summary>
        List<DataDomain> GetDataDomains(PackageBase package, DataAccessContext context);

        /// <summary>
        /// Returns the data domains from the base packages
        /// </summary>
        List<DataDomain> GetParentsDataDomains(PackageBase package, DataAccessContext context);

        /// <summary>
        /// Returns a cached description for the current data domain type which has been associated with the provided key.
        /// </summary>
        /// <param name="key">A unique key, such as an UUID, which was supplied when the description was cached.</param>
        ///    /// <returns>True if an object is cached.</returns>
        bool GetDescriptionFromCache(DataDomain domain, string key, out string description, DataAccessContext context);

        /// <summary>
        /// Caches the provided description for the current data domain type and associates it with the provided key.
        /// </summary>
        /// <param name="key">A unique key, such as an UUID.</param>
        /// <param name="description">The description to cache.</param>
        void SetDescriptionInCache(DataDomain domain, string key, string description, DataAccessContext context);

        /// <summary>
        /// Returns the data domains in the specified packages with the specified name
        /// </summary>
        List<DataDomain> SearchByName(string name, List<Guid> packagesToSearch, DataAccessContext context);
    }
}
