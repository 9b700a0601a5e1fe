using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fennorix.BusinessLayer.Models.Indicators
{
    /// <summary>
    /// The licence usage figures of the home indicators; the sites show them as the Backend API
    /// sends them, so the figures are kept by name.
    /// </summary>
    public class LicenseUsageIndicatorModel
    {
        [JsonExtensionData]
        public IDictionary<string, JToken> Figures { get; set; } = new Dictionary<string, JToken>();
    }
}
