/*
 * Reads the site configuration section, with a personalization switch that defaults to enabled.
 */
using System;
using System.Configuration;

namespace Fennorix.Mvc.Configuration
{
    public class SiteConfigurationSection : System.Configuration.ConfigurationSection
    {
        public static SiteConfigurationSection GetConfig()
        {
            // Falls back to a new section when none is configured, so EnablePersonalization then
            // reports its default of true.
            return (SiteConfigurationSection)ConfigurationManager.GetSection("system.web/siteConfiguration")
                   ?? new SiteConfigurationSection();
        }

        [ConfigurationProperty("enablePersonalization", DefaultValue = true)]
        public bool EnablePersonalization
        {
            get { return Convert.ToBoolean(this["enablePersonalization"]); }
            set { this["enablePersonalization"] = value; }
        }
    }

}
