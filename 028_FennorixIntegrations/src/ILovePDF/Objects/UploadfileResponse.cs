/*
 * Maps the JSON server_filename key to ServerFilename, the same key that ProcessedFileData uses.
 */
using Newtonsoft.Json;

namespace Fennorix.Integrations.ILovePDF.Objects
{
    [JsonObject]
    public class UploadFileResponse
    {
        [JsonProperty("server_filename")]
        public string ServerFilename { get; set; }
    }
}
