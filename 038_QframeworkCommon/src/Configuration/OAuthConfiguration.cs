/*
 * Holds an OAuth client identifier and secret, which can be set through the two-argument
 * constructor or the public properties.
 */
namespace Qframework.Common.Configuration
{
    public class OAuthConfiguration
    {
        /// <summary>
        /// Leaves both values null until they are assigned.
        /// </summary>
        public OAuthConfiguration()
        {
        }

        public OAuthConfiguration(string clientId, string clientSecret)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
        }

        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
    }
}
