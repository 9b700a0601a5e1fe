using Newtonsoft.Json;

namespace Fennorix.SAM.Mvc.Site.ViewModels
{
    /// <summary>
    /// Represents the results of a lookup ajax request.
    /// </summary>
    public class JsonValueTextViewModel
    {
        /// <summary>
        /// Gets or sets the value of an json item
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the text of an json item
        /// </summary>
        [JsonProperty(PropertyName = "text")]
        public string Text { get; set; }
    }
}
