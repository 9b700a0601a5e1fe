using System;

namespace Fennorix.Steps.Configuration.Scripting
{
    /// <summary>
    /// Defines tenant informational context.
    /// </summary>
    [Serializable]
    public class TenantContext : ITenantContext
    {
        /// <inheritdoc cref="ITenantContext"/>
        public Guid Id { get; private set; }

        /// <inheritdoc cref="ITenantContext"/>
        public string Name { get; private set; }

        /// <inheritdoc cref="ITenantContext"/>
        public string UrlDomain { get; private set; }
    }
}
