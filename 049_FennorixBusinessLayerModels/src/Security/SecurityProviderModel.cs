using System;

namespace Fennorix.BusinessLayer.Models.Security
{
    /// <summary>
    /// A security provider of the tenant: the directory its users log on to.
    /// </summary>
    public class SecurityProviderModel : SimpleSecurityProviderModel
    {
        public Guid SecurityProviderId { get; set; }

        public bool IsEnabled { get; set; }

        public string ServiceType { get; set; }

        public string AdditionalInfo { get; set; }
    }
}
