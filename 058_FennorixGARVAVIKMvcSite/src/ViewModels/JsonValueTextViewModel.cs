using Newtonsoft.Json;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    /// <summary>
    /// One result of a lookup the site's pickers ask for.
    /// </summary>
    public class JsonValueTextViewModel
    {
        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }

        [JsonProperty(PropertyName = "text")]
        public string Text { get; set; }
    }
}
