using System.Configuration;
using Qframework.Client;
using Qframework.Common.Exceptions;
using Qframework.Web.Shared.Resources.Properties;

namespace Qframework.Web.Mvc.Providers
{
    /// <summary>
    /// The serverConfiguration section of a site's web.config, which provides the back-end API the
    /// site's session manager connects to:
    /// &lt;serverConfiguration url="http://127.0.0.1:8090/api" controller="WebSite" toolName="WebSite" /&gt;
    /// </summary>
    public class ServerConfigurationSection : ConfigurationSection
    {
        public const string SectionName = "serverConfiguration";

        /// <summary>
        /// Throws when the site's configuration does not declare the section.
        /// </summary>
        public static ServerConfigurationSection GetConfig()
        {
            var section = ConfigurationManager.GetSection(SectionName) as ServerConfigurationSection;
            if (section == null)
            {
                throw new TechnicalException(Resources.ServerConfigurationSectionNotDeclared);
            }

            return section;
        }

        [ConfigurationProperty("url", IsRequired = true)]
        public string Url
        {
            get { return (string)this["url"]; }
            set { this["url"] = value; }
        }

        [ConfigurationProperty("controller", DefaultValue = "WebSite")]
        public string Controller
        {
            get { return (string)this["controller"]; }
            set { this["controller"] = value; }
        }

        [ConfigurationProperty("toolName", DefaultValue = "")]
        public string ToolName
        {
            get { return (string)this["toolName"]; }
            set { this["toolName"] = value; }
        }

        [ConfigurationProperty("timeout", DefaultValue = 100)]
        public int Timeout
        {
            get { return (int)this["timeout"]; }
            set { this["timeout"] = value; }
        }

        /// <summary>
        /// Whether users may sign in with their Windows identity.
        /// </summary>
        [ConfigurationProperty("integratedSecurity", DefaultValue = false)]
        public bool IntegratedSecurity
        {
            get { return (bool)this["integratedSecurity"]; }
            set { this["integratedSecurity"] = value; }
        }

        public ServerConfig ToServerConfig()
        {
            return new ServerConfig(Url, ToolName, Controller) { TimeoutSeconds = Timeout };
        }
    }
}
