namespace Fennorix.BusinessLayer.Models.Security
{
    /// <summary>
    /// A security provider as the Backend API lists it.
    /// </summary>
    public class SecurityProviderModel : SimpleSecurityProviderModel
    {
        public System.Guid SecurityProviderId { get; set; }

        public bool IsEnabled { get; set; }

        public string ServiceType { get; set; }
    }
}
