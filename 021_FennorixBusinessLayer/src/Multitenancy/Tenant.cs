using System;

namespace Fennorix.BusinessLayer.Multitenancy
{
    /// <summary>
    /// A tenant of the installation.
    /// </summary>
    [Serializable]
    public class Tenant
    {
        /// <summary>
        /// The class is serializable, so every property travels with a serialized tenant.
        /// </summary>
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string UrlDomain { get; set; }
        public string Language { get; set; }
        public bool IsDefault { get; set; }
        public bool IsActive { get; set; }
    }
}
