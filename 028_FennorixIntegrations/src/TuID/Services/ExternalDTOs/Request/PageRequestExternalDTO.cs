/*
 * Page reference in JSON, with the page number carried as a string.
 */
namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Request
{
    using Newtonsoft.Json;

    internal class PageRequestExternalDTO
    {
        [JsonProperty("number")]
        public string Number { get; set; }
    }
}
