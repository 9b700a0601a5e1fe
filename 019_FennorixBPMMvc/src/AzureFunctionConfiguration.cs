using System.Configuration;

namespace Fennorix.BPM.Mvc
{
    /// <summary>
    /// Where an Azure Function app answers: server, port, protocol, the route group its functions
    /// stand under and the key sent in x-functions-key.
    /// </summary>
    public class AzureFunctionConfiguration : ConfigurationSection
    {
        [ConfigurationProperty("server", IsRequired = true)]
        public string ServerName => (string)this["server"];

        [ConfigurationProperty("group", DefaultValue = "api")]
        public string FunctionalGroup => (string)this["group"];

        [ConfigurationProperty("protocol", DefaultValue = "https")]
        public string Protocol => (string)this["protocol"];

        [ConfigurationProperty("port", DefaultValue = 443)]
        public int Port => (int)this["port"];

        [ConfigurationProperty("x-functions-key", DefaultValue = "")]
        public string Code => (string)this["x-functions-key"];
    }
}
