namespace Fennorix.BusinessLayer.Models.Security
{
    /// <summary>
    /// A security (directory) provider users sign in with: its display name, NetBIOS name and
    /// fully qualified domain name, and whether it is the tenant's default.
    /// </summary>
    public class SimpleSecurityProviderModel
    {
        public string Name { get; set; }
        public string NetBiosName { get; set; }
        public string Fqdn { get; set; }
        public bool IsDefault { get; set; }
    }
}
