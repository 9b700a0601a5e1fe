namespace Fennorix.Integrations.FennorixAI.Objects
{
    using Newtonsoft.Json;

    /// <summary>
    /// Error body that the function returns with HTTP 400.
    /// </summary>
    [JsonObject]
    internal class AzureFunctionErrorResponse
    {
        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        /// <value>
        /// The error message.
        /// </value>
        [JsonProperty("error")]
        public string Error { get; set; }
    }
}
