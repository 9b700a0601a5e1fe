/*
 * Places a signature field in JSON: a page object and a rectangle with x, y, height and width.
 */
using Newtonsoft.Json;

namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Request
{
    internal class LocationRequestExternalDTO
    {
        [JsonProperty("page")]
        public PageRequestExternalDTO Page { get; set; }
        [JsonProperty("rectangle")]
        public RectangleRequestExternalDTO Rectangle { get; set; }
    }
}
