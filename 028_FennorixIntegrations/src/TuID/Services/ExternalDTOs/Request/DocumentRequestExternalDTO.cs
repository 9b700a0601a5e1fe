/*
 * JSON fragment naming a document by its id under the key id.
 */
namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Request
{
    using Newtonsoft.Json;

    internal class DocumentRequestExternalDTO
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }
}
