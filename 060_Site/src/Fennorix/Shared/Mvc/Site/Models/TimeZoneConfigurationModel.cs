namespace Fennorix.Shared.Mvc.Site.Models
{
    using System;

    /// <summary>
    /// Time zone configuration model
    /// </summary>
    [Serializable]
    public class TimeZoneConfigurationModel
    {
        /// <summary>
        /// Gets or sets the time zone
        /// </summary>
        public string Timezone { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use a IANA format
        /// </summary>
        public bool IanaFormat { get; set; }
    }
}
