namespace Fennorix.Integrations.FennorixAI.Objects
{
    using Newtonsoft.Json;

    /// <summary>
    /// Success body from the summarizer function.
    /// </summary>
    [JsonObject]
    internal class SummaryResponse
    {
        /// <summary>
        /// Gets or sets the summary.
        /// </summary>
        /// <value>
        /// The summary.
        /// </value>
        [JsonProperty("summary")]
        public string Summary { get; set; }
    }

}
