using System;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Models.Security
{
    /// <summary>
    /// A security provider of the tenant: the directory its users log on to, with its directory
    /// settings and, for Azure, the application it signs in through.
    /// </summary>
    public class SecurityProviderModel : SimpleSecurityProviderModel
    {
        public Guid SecurityProviderId { get; set; }

        public string Description { get; set; }

        public bool IsEnabled { get; set; }

        public DirectoryServicesType ServiceType { get; set; }

        public DirectoryServicePropertiesModel AdditionalInfo { get; set; }

        public string AuthorityAudience { get; set; }

        public Guid? ClientId { get; set; }

        public Guid? DirectoryId { get; set; }
    }
}
