using System;

namespace Fennorix.BusinessLayer.Security
{
    /// <summary>
    /// A directory the tenant's users log on against and its users are imported from.
    /// </summary>
    public class SecurityProvider
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string DirectoryType { get; set; }

        public bool Enabled { get; set; }

        public string Fqdn { get; set; }

        public string NetBiosName { get; set; }

        public string AdditionalInfo { get; set; }

        public string Description { get; set; }

        public Guid? ClientId { get; set; }

        public string AuthorityAudience { get; set; }

        public Guid? DirectoryId { get; set; }
    }
}
