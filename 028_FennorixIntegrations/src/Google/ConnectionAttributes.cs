/*
 * Carries the service-account credential fields plus the user email that GoogleClient impersonates
 * when it builds a Calendar credential.
 */
namespace Fennorix.Integrations.Google
{
    public class ConnectionAttributes
    {
        public string UserEmail { get; set; }
        public string ProjectId { get; set; }
        public string PrivateKeyId { get; set; }
        public string PrivateKey { get; set; }
        public string ClientEmail { get; set; }
        public string ClientId { get; set; }
    }
}
