/*
 * Base for the token services: it holds the OAuth client id and secret, loaded on first access of
 * Configuration. The values come from the system configuration section whose key
 * OAuthIntegrationHelper picks from the concrete class name. Subclasses only need to build and
 * send the token request.
 */
using Qframework.Common.Configuration;
using Fennorix.Common.Configuration;
using System.Xml;

namespace Fennorix.Steps.RunTime.Integrations.OAuth
{
    public abstract class OAuthServiceBase : IOAuthService
    {
        protected OAuthConfiguration _configuration;

        protected OAuthConfiguration Configuration
        {
            get
            {
                // When the section is missing, _configuration stays null, the getter returns null,
                // and loading is tried again on the next access.
                if (_configuration == null)
                {
                    LoadConfiguration();
                }

                return _configuration;
            }
            // Setting a value directly skips loading from system configuration.
            set => _configuration = value;
        }

        public abstract System.Threading.Tasks.Task<GetAccessTokenResponse> GetAccessToken(string refreshToken);

        void LoadConfiguration()
        {
            // GetType().Name gives the concrete subclass name, for example "DropboxOAuthService",
            // which selects the Dropbox configuration key.
            XmlNode section = FennorixSystemConfiguration.Instance.GetSectionSingleNode(OAuthIntegrationHelper.GetConfigurationSectionName(this.GetType().Name));
            if (section != null)
            {
                string clientId = section.SelectSingleNode(FennorixSystemConfiguration.CLIENT_ID_CONFIG_KEY).InnerText;
                if (clientId == null)
                {
                    clientId = string.Empty;
                }

                string clientSecret = section.SelectSingleNode(FennorixSystemConfiguration.CLIENT_SECRET_CONFIG_KEY).InnerText;
                if (clientSecret == null)
                {
                    clientSecret = string.Empty;
                }

                _configuration = new OAuthConfiguration(clientId, clientSecret);
            }
        }
    }
}
