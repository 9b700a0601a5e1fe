using System;

namespace Fennorix.Steps.Configuration.Scripting
{
    /// <summary>
    /// Defines tenant informational context interface.
    /// </summary>
    public interface ITenantContext
    {
     /// <summary>
        /// Tenant ID.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Tenant name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Tenant URL domain.
        /// </summary>
        string UrlDomain { get; }
    }
}
