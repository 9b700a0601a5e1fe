/*
 * Signature rectangle in integer JSON fields x, y, height and width; as non-nullable ints, unset
 * ones hold 0.
 */
namespace Fennorix.Integrations.TuID.Services.ExternalDTOs.Request
{
    using Newtonsoft.Json;

    internal class RectangleRequestExternalDTO
    {
        [JsonProperty("x")]
        public int X { get; set; }

        [JsonProperty("y")]
        public int Y { get; set; }

        [JsonProperty("height")]
        public int Height { get; set; }

        [JsonProperty("width")]
        public int Width { get; set; }
    }
}
